/*
 * Exercises the Jalvevo services for knowledge areas, process groups, processes, assets, asset
 * types and process assets against a database file that the constructor deletes and rebuilds from
 * Schema.sql, which xUnit runs again for every fact. Every service shares one ModelStateWrapper.
 * The Area, Group and Proc helpers save rows so that each test builds its own small graph and then
 * checks assigned ids, listings with their related rows, the With filters and deletes. Two further
 * tests check ModelStateWrapper and LazyList on their own. Parallel runs are switched off at
 * assembly level because every test deletes and recreates the same file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Jalvevo.Data;
using Jalvevo.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class JalvevoTests
    {
        /// <summary>
        /// The one wrapper every service below is built with, so they all share a single
        /// ModelStateDictionary.
        /// </summary>
        readonly ModelStateWrapper rules = new ModelStateWrapper(new ModelStateDictionary());
        readonly KnowledgeAreaService areas;
        readonly ProcessGroupService groups;
        readonly ProcessService processes;
        readonly AssetService assets;
        readonly AssetTypeService assetTypes;
        readonly ProcessAssetService processAssets;

        public JalvevoTests()
        {
            // Mono's settings provider does not read the test host's config, so the setting is pointed at the test database here.
            var settings = (SettingsBase)typeof(Jalvevo.Data.Repository.DataContext).Assembly.GetType("Jalvevo.Data.Properties.Settings").GetProperty("Default").GetValue(null);
            // This is set before any DataContext or service is created, so all of them are built
            // after the setting already points at the test file.
            settings["JALVEVO_ProjectManagementConnectionString"] = "Data Source=jalvevo-tests.db";
            // File.Delete does not throw when the file is absent, so the first run needs no file.
            // Starting from empty tables lets ids begin at 1 again, which the first test relies
            // on.
            File.Delete("jalvevo-tests.db");
            // The whole script, read from the test output folder, goes out in one ExecuteCommand
            // call on a short-lived context that is disposed before the services are built.
            using (var context = new Jalvevo.Data.Repository.DataContext())
                context.ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")));
            areas = new KnowledgeAreaService(rules);
            groups = new ProcessGroupService(rules);
            processes = new ProcessService(rules);
            assets = new AssetService(rules);
            assetTypes = new AssetTypeService(rules);
            processAssets = new ProcessAssetService(rules);
        }

        /// <summary>
        /// Saves an area whose definition is derived from its name and returns the same instance;
        /// callers read its Id afterwards, so the save is expected to fill Id in on that object.
        /// </summary>
        KnowledgeArea Area(string name)
        {
            var area = new KnowledgeArea { Name = name, Definition = name + " definition" };
            areas.SaveKnowledgeArea(area);
            return area;
        }

        /// <summary>
        /// Same pattern for process groups, with the description derived from the name.
        /// </summary>
        ProcessGroup Group(string name)
        {
            var group = new ProcessGroup { Name = name, Description = name + " description" };
            groups.SaveProcessGroup(group);
            return group;
        }

        /// <summary>
        /// Links the process to the area and group by their ids, so both must already be saved;
        /// Hierarchy and Definition get fixed filler values.
        /// </summary>
        Process Proc(string name, string chapter, KnowledgeArea area, ProcessGroup group)
        {
            var process = new Process { Name = name, Chapter = chapter, KnowledgeAreaId = area.Id, ProcessGroupId = group.Id, Hierarchy = "h", Definition = "d" };
            processes.SaveProcess(process);
            return process;
        }

        [Fact]
        public void KnowledgeAreasAreSavedListedWithProcessesFetchedAndDeleted()
        {
            var area = Area("Integration");
            var other = Area("Scope");
            // On a fresh database the first two areas get ids 1 and 2, in save order.
            Assert.Equal(new[] { 1, 2 }, new[] { area.Id, other.Id });
            area.Definition = "changed";
            // Saving an area that already has an id updates the row instead of inserting one: the
            // id stays 1 and the listing later shows the changed definition.
            areas.SaveKnowledgeArea(area);
            Assert.Equal(1, area.Id);
            Proc("Charter", "4.1", area, Group("Initiating"));

            // The test expects Integration first, with its one process loaded, and Scope second
            // with an empty process list.
            var listed = areas.GetKnowledgeAreaCollection().ToList();
            Assert.Equal(2, listed.Count);
            Assert.Equal("changed", listed[0].Definition);
            Assert.Equal("Charter", listed[0].Processes.Single().Name);
            Assert.Empty(listed[1].Processes);
            Assert.Equal("Scope", areas.GetKnowledgeArea(other.Id).Name);

            areas.DeleteKnowledgeArea(other);
            // For a deleted id GetKnowledgeArea returns null rather than throwing.
            Assert.Null(areas.GetKnowledgeArea(other.Id));
            Assert.Single(areas.GetKnowledgeAreaCollection());
        }

        [Fact]
        public void ProcessGroupsGetTheirOwnIdsAndListTheirProcesses()
        {
            var planning = Group("Planning");
            var executing = Group("Executing");
            Assert.NotEqual(planning.Id, executing.Id);
            Proc("Plan", "4.2", Area("Integration"), planning);

            var listed = groups.GetProcessGroupCollection().ToList();
            // A group reaches its processes through a property named Process, not Processes as on
            // areas.
            Assert.Equal("Plan", listed.Single(g => g.Id == planning.Id).Process.Single().Name);
            Assert.Empty(listed.Single(g => g.Id == executing.Id).Process);

            groups.DeleteProcessGroup(executing);
            Assert.Equal(new[] { "Planning" }, groups.GetProcessGroupCollection().Select(g => g.Name).ToArray());
        }

        [Fact]
        public void ProcessesAreListedWithAreaGroupAndAssetsFilteredFetchedAndDeleted()
        {
            var integration = Area("Integration");
            var scope = Area("Scope");
            var planning = Group("Planning");
            var closing = Group("Closing");
            var charter = Proc("Charter", "4.1", integration, planning);
            var close = Proc("Close", "4.6", integration, closing);
            var scopePlan = Proc("Scope plan", "40.1", scope, planning);
            var asset = new Asset { Name = "Charter doc", Description = "doc" };
            assets.SaveAsset(asset);
            var type = new AssetType { Name = "Output", OrderBy = 2 };
            assetTypes.SaveAssetType(type);
            processAssets.SaveProcessAsset(new ProcessAsset { ProcessId = charter.Id, AssetId = asset.Id, AssetTypeId = type.Id });

            // GetProcess returns the process with its area, its group and its asset links, each
            // link carrying its Asset.
            var got = processes.GetProcess(charter.Id);
            Assert.Equal("4.1", got.Chapter);
            Assert.Equal("Integration", got.KnowledgeArea.Name);
            Assert.Equal("Planning", got.ProcessGroup.Name);
            Assert.Equal("Charter doc", got.ProcessAssets.Single().Asset.Name);

            // Names are sorted so that the assertions do not depend on the order the query
            // returns.
            Func<IQueryable<Process>, string[]> names = q => q.Select(p => p.Name).OrderBy(n => n).ToArray();
            // The expected results show chapter 4 taking in 4.1 and 4.6 but not 40.1, and chapter
            // 40 only 40.1, so a plain text prefix match would not satisfy them.
            Assert.Equal(new[] { "Charter", "Close" }, names(processes.GetProcessCollection().WithChapter(4)));
            Assert.Equal(new[] { "Scope plan" }, names(processes.GetProcessCollection().WithChapter(40)));
            Assert.Equal(new[] { "Scope plan" }, names(processes.GetProcessCollection().WithKnowledgeArea(scope.Id)));
            Assert.Equal(new[] { "Close" }, names(processes.GetProcessCollection().WithProcessGroup(closing.Id)));
            // The string overload finds the Planning group from the text Plan, so groups are
            // matched here by part of their name.
            Assert.Equal(new[] { "Charter", "Scope plan" }, names(processes.GetProcessCollection().WithProcessGroup("Plan")));
            // Zero, minus one and an empty string each leave the query unfiltered, so all three
            // processes remain.
            Assert.Equal(3, processes.GetProcessCollection().WithKnowledgeArea(0).WithProcessGroup(-1).WithProcessGroup("").Count());
            // Unlike the asset and process-asset filters below, WithId(0) on processes selects
            // nothing rather than everything.
            Assert.Empty(processes.GetProcessCollection().WithId(0));

            processes.DeleteProcess(close);
            Assert.Null(processes.GetProcess(close.Id));
            Assert.Equal(2, processes.GetProcessCollection().Count());
            Assert.Equal(scopePlan.Id, processes.GetProcessCollection().WithId(scopePlan.Id).Single().Id);
        }

        [Fact]
        public void ProcessAssetsAreListedWithAssetAndTypeFilteredAndDeleted()
        {
            var area = Area("Integration");
            var group = Group("Planning");
            var first = Proc("First", "1", area, group);
            var second = Proc("Second", "2", area, group);
            var doc = new Asset { Name = "Doc", Description = "a doc" };
            var log = new Asset { Name = "Log", Description = "a log" };
            assets.SaveAsset(doc);
            assets.SaveAsset(log);
            var input = new AssetType { Name = "Input", OrderBy = 1 };
            var output = new AssetType { Name = "Output", OrderBy = 2 };
            assetTypes.SaveAssetType(input);
            assetTypes.SaveAssetType(output);
            var link = new ProcessAsset { ProcessId = first.Id, AssetId = doc.Id, AssetTypeId = input.Id };
            processAssets.SaveProcessAsset(link);
            processAssets.SaveProcessAsset(new ProcessAsset { ProcessId = second.Id, AssetId = log.Id, AssetTypeId = output.Id });
            // Saving the same link with a new type updates it in place, so there are still two
            // links and both are now Output.
            link.AssetTypeId = output.Id;
            processAssets.SaveProcessAsset(link);

            var listed = processAssets.GetProcessAssetCollection().WithId(link.Id).Single();
            Assert.Equal("Doc", listed.Asset.Name);
            Assert.Equal("Output", listed.AssetType.Name);
            Assert.Equal(2, listed.AssetType.OrderBy);
            Assert.Equal(second.Id, processAssets.GetProcessAssetCollection().WithAsset(log.Id).Single().ProcessId);
            Assert.Equal(doc.Id, processAssets.GetProcessAssetCollection().WithProcess(first.Id).Single().AssetId);
            Assert.Equal(2, processAssets.GetProcessAssetCollection().WithAssetType(output.Id).Count());
            // Zero in every filter leaves the query unfiltered, so both links are counted.
            Assert.Equal(2, processAssets.GetProcessAssetCollection().WithId(0).WithAsset(0).WithProcess(0).WithAssetType(0).Count());

            processAssets.DeleteProcessAsset(link);
            // After the delete only the second link, to Log, remains.
            Assert.Equal(log.Id, processAssets.GetProcessAssetCollection().Single().AssetId);
        }

        [Fact]
        public void AssetsAreSavedListedFilteredAndDeleted()
        {
            var doc = new Asset { Name = "Doc", Description = "a doc" };
            var log = new Asset { Name = "Log", Description = "a log" };
            assets.SaveAsset(doc);
            assets.SaveAsset(log);
            log.Description = "the log";
            assets.SaveAsset(log);

            Assert.Equal("the log", assets.GetAssetCollection().WithId(log.Id).Single().Description);
            // WithId(0) does not filter assets: both come back.
            Assert.Equal(2, assets.GetAssetCollection().WithId(0).Count());
            assets.DeleteAsset(doc);
            Assert.Equal(new[] { "Log" }, assets.GetAssetCollection().Select(a => a.Name).ToArray());
        }

        [Fact]
        public void AssetTypesAreSavedListedAndDeleted()
        {
            var input = new AssetType { Name = "Input", OrderBy = 1 };
            var output = new AssetType { Name = "Output", OrderBy = 2 };
            assetTypes.SaveAssetType(input);
            assetTypes.SaveAssetType(output);
            input.OrderBy = 3;
            assetTypes.SaveAssetType(input);

            // The expected order 3, 2 shows that the update took effect and that the list is not
            // sorted by ascending OrderBy.
            Assert.Equal(new[] { 3, 2 }, assetTypes.GetAssetTypeCollection().Select(t => t.OrderBy).ToArray());
            assetTypes.DeleteAssetType(input);
            Assert.Equal(new[] { "Output" }, assetTypes.GetAssetTypeCollection().Select(t => t.Name).ToArray());
        }

        [Fact]
        public void ModelStateWrapperReportsErrorsOfItsModelState()
        {
            var modelState = new ModelStateDictionary();
            var wrapper = new ModelStateWrapper(modelState);
            Assert.True(wrapper.IsValid);
            // AddError writes straight into the wrapped dictionary under the given key, and
            // IsValid turns false once that dictionary holds an error.
            wrapper.AddError("Name", "Name is required");
            Assert.False(wrapper.IsValid);
            Assert.Equal("Name is required", modelState["Name"].Errors.Single().ErrorMessage);
        }

        [Fact]
        public void LazyListRunsItsQueryOnlyWhenUsedAndOnce()
        {
            // Counted runs its callback when enumeration starts, so runs counts how often the
            // query is enumerated: zero after construction, and still one after both Count and the
            // indexer, which shows the items were loaded once and reused.
            int runs = 0;
            var list = new LazyList<int>(Counted(() => runs++).AsQueryable());
            Assert.Equal(0, runs);
            Assert.Equal(3, list.Count);
            Assert.Equal(2, list[1]);
            Assert.Equal(1, runs);
        }

        /// <summary>
        /// An iterator body runs only when enumeration begins, so onRun fires once per enumeration,
        /// before the first of the three items.
        /// </summary>
        static IEnumerable<int> Counted(Action onRun)
        {
            onRun();
            yield return 1;
            yield return 2;
            yield return 3;
        }
    }
}
