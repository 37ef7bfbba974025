namespace Welnoro.TaskManager.Contracts.Tests;

using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Refit;
using Welnoro.TaskManager.Contracts.Dto;
using Welnoro.TaskManager.Contracts.Enums;
using Welnoro.TaskManager.Contracts.Interfaces.V1;
using Xunit;

/// <summary>
/// The task manager stand-in, listening on a free loopback port.
/// </summary>
public sealed class StandIn : WebApplicationFactory<Program>
{
    public StandIn()
    {
        // Port 0 lets the OS pick a free port. Kestrel makes the server a real listener, so
        // clients made from a plain address can reach it.
        UseKestrel(0);
        StartServer();
        // The address can only be read after StartServer, because the port is known only once
        // Kestrel listens.
        Address = Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
    }

    public string Address { get; }
}

/// <summary>
/// Each job of the library, through AddTaskmanagerService and HTTP to the stand-in.
/// </summary>
public class ClientTests(StandIn standIn) : IClassFixture<StandIn>
{
    private static readonly CancellationToken None = CancellationToken.None;

    /// <summary>
    /// xUnit makes a new ClientTests for each test, so every test gets its own provider but the
    /// same StandIn.
    /// </summary>
    private readonly IServiceProvider clients = Clients(standIn.Address, [new JsonStringEnumConverter()]);

    private IWorkflowTemplateController Templates => clients.GetRequiredService<IWorkflowTemplateController>();

    private IStepController Steps => clients.GetRequiredService<IStepController>();

    private IWorkflowController Workflows => clients.GetRequiredService<IWorkflowController>();

    [Fact]
    public async Task RegisteredClientsReachTheServerAndWriteEnumsAsNames()
    {
        var (template, first, second) = await TwoLinkedSteps();

        // The steps are expected back in the order they were created.
        Assert.Equal([first.Id, second.Id], (await Steps.Get(template.Id, None)).Select(s => s.Id));
        // These values come back as set only if the enum names survive the trip to the server and
        // back.
        Assert.Equal((ProcessStatuses.ExpertApprovals, StepColorEnum.Purple), (second.WorkFlowStatus, second.StepColor));
        // With no arguments, the page number defaults to 1.
        Assert.Equal(1, (await Workflows.GetAllTasks()).PaginatorInfo.PageNumber);
    }

    [Fact]
    public async Task EachTemplateCreatePublishesANewVersionThatCanBeUpdatedAndRead()
    {
        // A fresh code keeps this test's template versions apart from those made by other tests on
        // the shared server.
        var code = Guid.NewGuid().ToString("N");
        await Templates.Create(new CreateWorkflowTemplateDto("Leave", code, "HR", null), None);
        // A second Create with the same code is expected to publish version 2 and deactivate
        // version 1.
        var second = await Templates.Create(new CreateWorkflowTemplateDto("Leave", code, "HR", "v2"), None);
        // Update finds the template by code among active versions only, so it renames version 2
        // and leaves its Version and Active as they were.
        var updated = await Templates.Update(code, new UpdateWorkflowTemplateDto("Holiday", code, "HR", "renamed"), None);

        Assert.Equal((2, true, "Holiday"), (updated.Version, updated.Active, updated.Name));
        Assert.Equal([(1, false), (2, true)], (await Templates.GetAll(false, None))
            .Where(t => t.Code == code).Select(t => (t.Version, t.Active)));
        Assert.Equal([second.Id], (await Templates.GetAll(true, None)).Where(t => t.Code == code).Select(t => t.Id));
        // Version 1 keeps its old name because the update touched only the active version.
        Assert.Equal("Leave", (await Templates.GetWorkflowTemplateByVersion(code, 1, None)).Name);
        Assert.Equal("renamed", (await Templates.GetWorkflowTemplateActual(code, None)).Description);
    }

    [Fact]
    public async Task StepsLinkToTheirPreviousStepsAndCanBeUpdatedAndDeleted()
    {
        var (template, first, second) = await TwoLinkedSteps();

        // The Step helper derives these from the name: "Second" gives roles ["role-Second"] and
        // link name "to Second".
        Assert.Equal(["role-Second"], second.Roles);
        Assert.Equal("to Second", second.LinkName);
        Assert.Equal([first.Id], second.PreviousStepsData.Select(s => s.Id));
        // First's LinkStepsData lists the steps that name First among their previous steps, here
        // only Second.
        Assert.Equal([second.Id], (await Steps.GetByID(first.Id, None)).LinkStepsData.Select(s => s.Id));

        // Update replaces every field of the step, including its previous-step list.
        var renamed = await Steps.Update(second.Id, new UpdateStepDto(template.Id, "Review", "REVIEW", "", true,
            ProcessStatuses.Approved, false, [], StepColorEnum.Lime, "to Review", [first.Id], []), None);
        Assert.Equal((ProcessStatuses.Approved, StepColorEnum.Lime), (renamed.WorkFlowStatus, renamed.StepColor));

        // Deleting First is expected to remove its id from the remaining steps' previous-step
        // lists. That leaves Review with none.
        await Steps.Delete(first.Id, None);
        var left = Assert.Single(await Steps.Get(template.Id, None));
        Assert.Equal(("Review", 0), (left.Name, left.PreviousStepsData.Count));
    }

    [Fact]
    public async Task WorkflowsStartAtTheNamedStepOrAtThePublishedTemplatesFirstStep()
    {
        var (template, _, _) = await TwoLinkedSteps();

        // CreateTask selects the template by name and version 1 and starts at the step named
        // "Second", whether or not that step has previous steps.
        var named = await Workflows.CreateTask(new CreateWorkflowDto("Tests", "named", template.Name!, 1, Guid.NewGuid(),
            DateTime.UtcNow, Guid.NewGuid(), "Second", Guid.NewGuid(), "", [], []), None);
        // CreateActualTask uses the active version and starts at the step with no previous steps,
        // here First.
        var actual = await Workflows.CreateActualTask(Actual(template, Guid.NewGuid()), None);

        Assert.Equal((ProcessStatuses.ExpertApprovals, "Second", 1), (named.WorkFlowStatus, named.StepName, named.TemplateVersion));
        Assert.Equal((ProcessStatuses.Draft, "First"), (actual.WorkFlowStatus, actual.StepName));
    }

    [Fact]
    public async Task AWorkflowAdvancesToOneOfItsAvailableSteps()
    {
        var (template, _, second) = await TwoLinkedSteps();
        var workflow = await Workflows.CreateActualTask(Actual(template, Guid.NewGuid()), None);

        var available = await Workflows.GetAvailableSteps(workflow.Id, None);
        Assert.Equal("First", available.Step);
        // Single holds because Second is the only step that lists First as previous.
        var next = Assert.Single(available.AvailableSteps);
        // No executors were given at start, so the entry is built from the step itself and
        // ActionDescription carries its link name.
        Assert.Equal((second.Id, "Second", "to Second"), (next.StepId, next.StepName, next.ActionDescription));

        var advanced = await Workflows.AdvanceTask(workflow.Id, new WorkflowIssueDto("Second", Guid.NewGuid(), [next]), None);
        Assert.Equal((workflow.Id, "Second", ProcessStatuses.ExpertApprovals), (advanced.Id, advanced.StepName, advanced.WorkFlowStatus));
        // No step lists Second as previous, so nothing is available after it.
        Assert.Empty((await Workflows.GetAvailableSteps(workflow.Id, None)).AvailableSteps);
    }

    [Fact]
    public async Task AWorkflowsDataCanBeEditedAndReadBack()
    {
        var (template, _, _) = await TwoLinkedSteps();
        var started = await Workflows.CreateActualTask(Actual(template, Guid.NewGuid()), None);
        var manager = Guid.NewGuid();

        // First was made with canEdit true, so the edit is accepted while the workflow stands
        // there.
        await Workflows.UpdateProcess(started.Id, new UpdateWorkflowDto(Guid.NewGuid(), "edited", manager,
            [new ProcessDataDto("days", "10", false), new ProcessDataDto("order", "42", true)]), None);
        var workflow = await Workflows.GetWorkflow(started.Id, None);

        Assert.Equal(("edited", manager, template.Code, "First"),
            (workflow.WorkflowDescription, workflow.OrganisationManagerGuid, workflow.WorkflowTemplateCode, workflow.Step?.Name));
        Assert.Equal(["days", "order"], workflow.ProcessData!.Select(p => p.Name));
    }

    [Fact]
    public async Task TheCurrentUsersWorkflowsComeBackPageByPage()
    {
        var user = Guid.NewGuid();
        var (template, _, _) = await TwoLinkedSteps();
        var mine = new List<Guid>();
        // The list order is user, other, user, so mine holds the user's two workflows in creation
        // order.
        foreach (var author in new[] { user, Guid.NewGuid(), user })
        {
            var workflow = await Workflows.CreateActualTask(Actual(template, author), None);
            if (author == user) mine.Add(workflow.Id);
        }

        var asUser = Clients(standIn.Address, [new JsonStringEnumConverter()], user).GetRequiredService<IWorkflowController>();
        // The filter keeps the user's two workflows. Page 2 of size 1 skips (2 - 1) * 1 = 1 and
        // takes 1, giving mine[1]. The paginator then reads (2, 1, 2), the last being the count
        // before paging.
        var page = await asUser.GetAllTasks(pageSize: 1, pageNumber: 2, filterKeyCurrentUser: true);

        Assert.Equal([mine[1]], page.Workflows.Select(w => w.Id));
        Assert.Equal(new(2, 1, 2), page.PaginatorInfo);
        Assert.Equal("First", page.Workflows.Single().StepName);
        // The shared clients send no bearer token, so there is no current user and no workflow's
        // author matches.
        Assert.Empty((await Workflows.GetAllTasks(filterKeyCurrentUser: true)).Workflows);
    }

    [Fact]
    public async Task UnknownIdsAnswer404AndRefusedActions400()
    {
        var (template, _, second) = await TwoLinkedSteps();
        var workflow = await Workflows.CreateActualTask(Actual(template, Guid.NewGuid()), None);
        // This moves the workflow to Second, which neither allows editing nor has a following
        // step.
        await Workflows.AdvanceTask(workflow.Id, new WorkflowIssueDto("Second", Guid.NewGuid(), []), None);

        var unknown = await Assert.ThrowsAsync<ApiException>(() => Steps.GetByID(Guid.NewGuid(), None));
        // First does not follow Second, so the move is refused with 400.
        var skipped = await Assert.ThrowsAsync<ApiException>(() =>
            Workflows.AdvanceTask(workflow.Id, new WorkflowIssueDto("First", Guid.NewGuid(), []), None));
        // Second was made with canEdit false, so editing the workflow there is refused with 400.
        var locked = await Assert.ThrowsAsync<ApiException>(() =>
            Workflows.UpdateProcess(workflow.Id, new UpdateWorkflowDto(Guid.NewGuid(), "", Guid.Empty, []), None));

        Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        Assert.Equal([HttpStatusCode.BadRequest, HttpStatusCode.BadRequest], new[] { skipped.StatusCode, locked.StatusCode });
        // The refused calls left the workflow at Second.
        Assert.Equal(second.Id, (await Workflows.GetWorkflow(workflow.Id, None)).Step?.Id);
    }

    [Fact]
    public async Task WithoutTheEnumConverterAStepCannotBeRead()
    {
        var (_, first, _) = await TwoLinkedSteps();
        // With no converters, System.Text.Json reads enums only as numbers, so the names the
        // server writes fail to parse. The test expects that JsonException inside the
        // ApiException.
        var plain = Clients(standIn.Address, []).GetRequiredService<IStepController>();

        var error = await Assert.ThrowsAsync<ApiException>(() => plain.GetByID(first.Id, None));

        Assert.IsType<JsonException>(error.InnerException);
    }

    private static IServiceProvider Clients(string address, IReadOnlyCollection<JsonConverter> converters, Guid? user = null)
    {
        var services = new ServiceCollection();
        // ConfigureHttpClientDefaults adds the Bearer handler to every HttpClient this provider
        // makes, so each client call carries the user's id.
        if (user is { } id)
        {
            services.ConfigureHttpClientDefaults(b => b.AddHttpMessageHandler(() => new Bearer(id)));
        }

        return services.AddTaskmanagerService(address, converters).BuildServiceProvider();
    }

    /// <summary>
    /// author fills the workflow's Author, which the current-user filter compares with the bearer
    /// id.
    /// </summary>
    private static CreateActualWorkflowDto Actual(WorkflowTemplateDto template, Guid author) =>
        new("Tests", "actual", template.Name!, Guid.NewGuid(), DateTime.UtcNow, author, Guid.NewGuid(), "", [], []);

    /// <summary>
    /// AcceptedStep is set to the opposite of canEdit, and the code is the name in upper case.
    /// </summary>
    private static CreateStepDto Step(Guid templateId, string name, ProcessStatuses status, bool canEdit, Guid[] previous) =>
        new(templateId, name, name.ToUpperInvariant(), name + " step", !canEdit, status, canEdit, ["role-" + name],
            StepColorEnum.Purple, "to " + name, previous, []);

    /// <summary>
    /// A new published template with a First step (editable) and a Second step that follows it.
    /// </summary>
    private async Task<(WorkflowTemplateDto Template, StepDataDto First, StepDataDto Second)> TwoLinkedSteps()
    {
        // A fresh Guid code, and the name built from it, let CreateActualTask in other tests find
        // this test's template by name.
        var code = Guid.NewGuid().ToString("N");
        var template = await Templates.Create(new CreateWorkflowTemplateDto("Template " + code, code, "Tests", null), None);
        var first = await Steps.Create(Step(template.Id, "First", ProcessStatuses.Draft, true, []), None);
        var second = await Steps.Create(Step(template.Id, "Second", ProcessStatuses.ExpertApprovals, false, [first.Id]), None);
        return (template, first, second);
    }

    /// <summary>
    /// Sends the given user's id as the bearer token.
    /// </summary>
    private sealed class Bearer(Guid user) : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The header is set on every request, overwriting any earlier one. The token is the
            // Guid's text, which Guid.TryParse reads back.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", user.ToString());
            return base.SendAsync(request, cancellationToken);
        }
    }
}
