// Stand-in for the task manager back end, which can't be had: it keeps templates, steps and
// workflows in memory while it runs and serves the routes of the three client interfaces.
using System.Net.Http.Headers;
using System.Text.Json.Serialization;
using Welnoro.Common.Contracts;
using Welnoro.TaskManager.Contracts.Dto;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));
var app = builder.Build();

var templates = new OrderedDictionary<Guid, WorkflowTemplateDto>();
var steps = new OrderedDictionary<Guid, Step>();
var workflows = new OrderedDictionary<Guid, WorkflowDto>();

// One request at a time, so the collections above need no locks of their own.
var gate = new SemaphoreSlim(1);
app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try { await next(); } finally { gate.Release(); }
});

// No sign-in: a bearer token that is a Guid is the current user's id.
Guid? CurrentUser(HttpRequest request) =>
    AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var header)
    && Guid.TryParse(header.Parameter, out var id) ? id : null;

IEnumerable<Step> NextSteps(Step step) => steps.Values.Where(s =>
    s.Data.WorkflowTemplateId == step.Data.WorkflowTemplateId && s.Data.PreviousSteps.Contains(step.Id));

LinkStepDataDto Link(Step s) => new(s.Id, s.Data.Name, s.Data.Code, s.Data.StepColor, s.Data.LinkName, s.Data.Roles);

StepDataDto StepData(Step s) => new(s.Id, s.Data.Name, s.Data.Code, s.Data.Description, s.Data.AcceptedStep,
    s.Data.WorkFlowStatus, s.Data.CanEditWorkflowData, s.Data.Roles, s.Data.StepColor, s.Data.LinkName,
    NextSteps(s).Select(Link).ToList(),
    steps.Values.Where(p => s.Data.PreviousSteps.Contains(p.Id)).Select(Link).ToList(),
    s.Data.SubWorkflowTemplates);

IEnumerable<Step> TemplateSteps(Guid templateId) => steps.Values.Where(s => s.Data.WorkflowTemplateId == templateId);

WorkflowTemplateDto WithSteps(WorkflowTemplateDto t) => t with { StepsData = TemplateSteps(t.Id).Select(StepData).ToList() };

IResult TemplateOrNotFound(WorkflowTemplateDto? t) => t is null ? Results.NotFound() : Results.Ok(WithSteps(t));

Step StepOf(WorkflowDto w) => steps[w.Step!.Id];

WorkflowDto AtStep(WorkflowDto w, Step s) => w with { Step = StepData(s), WorkFlowStatus = s.Data.WorkFlowStatus };

WorkflowStatusDto Status(WorkflowDto w) => new(w.Id, w.WorkFlowStatus, w.Step!.Name, w.WorkflowTemplateVersion);

IResult Start(WorkflowDto? workflow, Step? first)
{
    if (workflow is null) return Results.NotFound();
    if (first is null) return Results.BadRequest();
    workflows[workflow.Id] = workflow = AtStep(workflow, first);
    return Results.Ok(Status(workflow));
}

WorkflowDto? NewWorkflow(WorkflowTemplateDto? t, string serviceName, string description, Guid manager, DateTime createDate,
    Guid author, Guid serviceWorkflowGuid, string serviceUrl, IReadOnlyCollection<ProcessDataDto> processData,
    IReadOnlyCollection<StepExecutorDto> executors) =>
    t is null ? null : new(Guid.NewGuid(), serviceName, description, t.Name!, t.Code!, t.Version, manager, createDate, author,
        serviceWorkflowGuid, serviceUrl, default, null, false, executors, processData, [], []);

// Templates: each version is one entry; the newest version of a code is the active one.
app.MapPost("/api/1/WorkflowTemplate", (CreateWorkflowTemplateDto dto, HttpRequest request) =>
{
    var versions = templates.Values.Where(t => t.Code == dto.Code).ToList();
    foreach (var old in versions) templates[old.Id] = old with { Active = false };
    var template = new WorkflowTemplateDto(Guid.NewGuid(), versions.Count == 0 ? 1 : versions.Max(t => t.Version) + 1, true,
        dto.Name, dto.Code, dto.Module, dto.Description, CurrentUser(request)?.ToString(), DateTime.UtcNow, null);
    templates[template.Id] = template;
    return WithSteps(template);
});

app.MapPut("/api/1/WorkflowTemplate/{workflowCode}", (string workflowCode, UpdateWorkflowTemplateDto dto) =>
{
    if (templates.Values.FirstOrDefault(t => t.Code == workflowCode && t.Active) is not { } t) return Results.NotFound();
    templates[t.Id] = t = t with { Name = dto.Name, Code = dto.Code, Module = dto.Module, Description = dto.Description };
    return Results.Ok(WithSteps(t));
});

app.MapGet("/api/1/WorkflowTemplate", (bool? onlyActive) => templates.Values.Where(t => onlyActive != true || t.Active)
    .Select(t => new WorkflowTemplateLookupDto(t.Id, t.Version, t.Active, t.Name!, t.Code!, t.Module!, t.Description!,
        t.Author!, t.CreationDate)).ToList());

app.MapGet("/api/1/WorkflowTemplate/{workflowCode}/{workflowVersion}", (string workflowCode, int workflowVersion) =>
    TemplateOrNotFound(templates.Values.FirstOrDefault(t => t.Code == workflowCode && t.Version == workflowVersion)));

app.MapGet("/api/1/WorkflowTemplate/Actual/{workflowCode}", (string workflowCode) =>
    TemplateOrNotFound(templates.Values.FirstOrDefault(t => t.Code == workflowCode && t.Active)));

// Steps: PreviousSteps are the ids of the steps from which one moves to this one.
app.MapPost("/api/1/Step", (CreateStepDto dto) =>
{
    if (!templates.ContainsKey(dto.WorkflowTemplateId)) return Results.NotFound();
    var step = new Step(Guid.NewGuid(), dto);
    steps[step.Id] = step;
    return Results.Ok(StepData(step));
});

app.MapGet("/api/1/Step/ByID/{stepId}", (Guid stepId) =>
    steps.TryGetValue(stepId, out var step) ? Results.Ok(StepData(step)) : Results.NotFound());

app.MapGet("/api/1/Step/{workflowTemplateId}", (Guid workflowTemplateId) =>
    TemplateSteps(workflowTemplateId).Select(StepData).ToList());

app.MapPut("/api/1/Step/{stepId}", (Guid stepId, UpdateStepDto u) =>
{
    if (!steps.ContainsKey(stepId)) return Results.NotFound();
    var step = steps[stepId] = new Step(stepId, new CreateStepDto(u.WorkflowTemplateId, u.Name, u.Code, u.Description,
        u.AcceptedStep, u.WorkFlowStatus, u.CanEditWorkflowData, u.Roles, u.StepColor, u.LinkName, u.PreviousSteps,
        u.SubWorkflowTemplates));
    return Results.Ok(StepData(step));
});

app.MapDelete("/api/1/Step/{stepId}", (Guid stepId) =>
{
    if (!steps.Remove(stepId)) return Results.NotFound();
    foreach (var s in steps.Values.ToList())
        steps[s.Id] = s with { Data = s.Data with { PreviousSteps = s.Data.PreviousSteps.Where(p => p != stepId).ToList() } };
    return Results.Ok();
});

// Workflows: each runs through the steps of one template version.
app.MapPost("/api/1/Workflow", (CreateWorkflowDto d) =>
{
    var t = templates.Values.FirstOrDefault(t => t.Name == d.WorkflowTemplateName && t.Version == d.Version);
    return Start(NewWorkflow(t, d.ServiceName, d.WorkflowDescription, d.OrganisationManagerGuid, d.CreateDate, d.Author,
            d.ServiceWorkflowGuid, d.ServiceUrl, d.ProcessData, d.StepExecutors),
        t is null ? null : TemplateSteps(t.Id).FirstOrDefault(s => s.Data.Name == d.StepName));
});

app.MapPost("/api/1/Workflow/Actual", (CreateActualWorkflowDto d) =>
{
    var t = templates.Values.FirstOrDefault(t => t.Name == d.WorkflowTemplateName && t.Active);
    return Start(NewWorkflow(t, d.ServiceName, d.WorkflowDescription, d.OrganisationManagerGuid, d.CreateDate, d.Author,
            d.ServiceWorkflowGuid, d.ServiceUrl, d.ProcessData, d.StepExecutors),
        t is null ? null : TemplateSteps(t.Id).FirstOrDefault(s => s.Data.PreviousSteps.Count == 0));
});

app.MapGet("/api/1/Workflow/AvailableSteps/{workflowId}", (Guid workflowId) =>
    workflows.TryGetValue(workflowId, out var w)
        ? Results.Ok(new AvailableStepsDto(StepOf(w).Data.Name, NextSteps(StepOf(w)).Select(n =>
            w.StepExecutors?.FirstOrDefault(e => e.StepId == n.Id)
            ?? new StepExecutorDto(Guid.Empty, string.Empty, n.Id, n.Data.Name, false, n.Data.LinkName, default)).ToList()))
        : Results.NotFound());

app.MapPut("/api/1/Workflow/{workflowId}/Step", (Guid workflowId, WorkflowIssueDto issue) =>
{
    if (!workflows.TryGetValue(workflowId, out var w)) return Results.NotFound();
    if (NextSteps(StepOf(w)).FirstOrDefault(s => s.Data.Name == issue.StepName) is not { } next) return Results.BadRequest();
    workflows[w.Id] = w = AtStep(w, next) with
    {
        StepExecutors = issue.StepExecutors,
        ExecutedSteps = [.. w.ExecutedSteps!, new WorkflowStepDto(Guid.NewGuid(), w.Id, next.Id, issue.UserGuid, DateTime.UtcNow)],
    };
    return Results.Ok(Status(w));
});

app.MapPut("/api/1/Workflow/{workflowId}", (Guid workflowId, UpdateWorkflowDto dto) =>
{
    if (!workflows.TryGetValue(workflowId, out var w)) return Results.NotFound();
    if (!StepOf(w).Data.CanEditWorkflowData) return Results.BadRequest();
    workflows[w.Id] = w with
    {
        WorkflowDescription = dto.WorkflowDescription,
        OrganisationManagerGuid = dto.OrganisationManagerGuid,
        ProcessData = dto.ProcessData,
    };
    return Results.Ok();
});

app.MapGet("/api/1/Workflow/{workflowId}", (Guid workflowId) =>
    workflows.TryGetValue(workflowId, out var w) ? Results.Ok(AtStep(w, StepOf(w))) : Results.NotFound());

app.MapGet("/api/1/Workflow", (int? pageSize, int? pageNumber, bool? filterKeyCurrentUser, HttpRequest request) =>
{
    var user = CurrentUser(request);
    var all = workflows.Values.Where(w => filterKeyCurrentUser != true || w.Author == user).ToList();
    int number = pageNumber ?? 1, size = pageSize ?? all.Count;
    var page = all.Skip((number - 1) * size).Take(size).Select(w => new WorkflowLookupDto(w.Id, w.ServiceName,
        w.WorkflowDescription, w.WorkflowTemplateName, w.OrganisationManagerGuid, w.CreateDate, w.Author,
        StepOf(w).Data.Name, w.ServiceWorkflowGuid, w.ServiceUrl, w.ProcessData)).ToList();
    return new WorkflowListDto(page, new PaginatorInfoDto(number, size, all.Count));
});

app.Run();

/// <summary>
/// A stored step: its id and the fields it was created or last updated with.
/// </summary>
internal record Step(Guid Id, CreateStepDto Data);
