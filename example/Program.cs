// The library's example: registers the clients, builds a two-step template and runs a workflow through it.
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Welnoro.TaskManager.Contracts.Dto;
using Welnoro.TaskManager.Contracts.Enums;
using Welnoro.TaskManager.Contracts.Interfaces.V1;

// Chains one workflow through the task manager clients, each call feeding the next. The template's
// Id is needed to add steps, its Name to start the workflow, and the workflow's Id for every later
// call. The approval step names the draft step as its previous step, which makes Approval the step
// a workflow can move to from Draft.
var address = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
// JsonStringEnumConverter makes enums such as ProcessStatuses and StepColorEnum travel as their
// names rather than as numbers.
using var provider = new ServiceCollection()
    .AddTaskmanagerService(address, new JsonConverter[] { new JsonStringEnumConverter() })
    .BuildServiceProvider();
var templateClient = provider.GetRequiredService<IWorkflowTemplateController>();
var stepClient = provider.GetRequiredService<IStepController>();
var workflowClient = provider.GetRequiredService<IWorkflowController>();
var cancel = CancellationToken.None;

var template = await templateClient.Create(
    new CreateWorkflowTemplateDto("Leave request", "LEAVE", "HR", "Asks for days off"), cancel);
Console.WriteLine($"Template {template.Code} version {template.Version}, active: {template.Active}");

var draft = await stepClient.Create(new CreateStepDto(template.Id, "Draft", "DRAFT", "The author writes the request",
    false, ProcessStatuses.Draft, true, ["author"], StepColorEnum.Blue, "Back to draft", [], []), cancel);
var approval = await stepClient.Create(new CreateStepDto(template.Id, "Approval", "APPROVAL", "The manager decides",
    true, ProcessStatuses.ExpectedApprovals, false, ["manager"], StepColorEnum.Green, "Send for approval", [draft.Id], []), cancel);
Console.WriteLine($"Steps: {draft.Name} -> {approval.Name} ({approval.PreviousStepsData.Count} previous step)");

// The workflow is started by template name, not by id or code, so the null-forgiving Name! is
// passed.
var started = await workflowClient.CreateActualTask(new CreateActualWorkflowDto("Example", "Ten days in May",
    template.Name!, Guid.NewGuid(), DateTime.UtcNow, Guid.NewGuid(), Guid.NewGuid(), address, [], []), cancel);
Console.WriteLine($"Started workflow {started.Id} at {started.StepName}: {started.WorkFlowStatus}");

var available = await workflowClient.GetAvailableSteps(started.Id, cancel);
foreach (var next in available.AvailableSteps)
{
    Console.WriteLine($"From {available.Step} one can go to {next.StepName} ({next.ActionDescription})");
}

// The step name sent must be one of the steps that GetAvailableSteps listed; those executors are
// handed back unchanged.
var advanced = await workflowClient.AdvanceTask(started.Id,
    new WorkflowIssueDto(approval.Name, Guid.NewGuid(), available.AvailableSteps), cancel);
Console.WriteLine($"Advanced to {advanced.StepName}: {advanced.WorkFlowStatus}");

var workflow = await workflowClient.GetWorkflow(started.Id, cancel);
// Step and ExecutedSteps are read with ?., so a null one prints as an empty string rather than
// throwing.
Console.WriteLine($"Workflow of {workflow.WorkflowTemplateName} version {workflow.WorkflowTemplateVersion}: " +
    $"{workflow.Step?.Name}, {workflow.WorkFlowStatus}, {workflow.ExecutedSteps?.Count} step(s) executed");
