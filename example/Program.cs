/*
 * Runs once against a new database, so each run prints the same results. Records are saved in the
 * order their references need them. A process takes the area's and group's Id values after their
 * saves, and the link takes the process, asset and asset type Ids. All six services share one
 * validation wrapper, so the final IsValid line covers every save and delete made through any of
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Jalvevo.Data;
using Jalvevo.Service;

namespace Jalvevo.Example
{
    /// <summary>
    /// Creates the database from the schema, then saves, updates, lists, filters, gets and deletes
    /// through the services, printing what comes back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Removes any jalvevo.db left by an earlier run before the schema is applied;
            // File.Delete raises no error when the file is absent.
            File.Delete("jalvevo.db");
            // Schema.sql is read from the executable's base directory, not the working directory,
            // so it must be copied next to the program; the context is disposed as soon as the
            // schema has run.
            using (var context = new Data.Repository.DataContext())
                context.ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql")));

            // This one wrapper and its ModelStateDictionary go to every service below, which is
            // why a single IsValid is printed at the end.
            var rules = new ModelStateWrapper(new ModelStateDictionary());
            var areas = new KnowledgeAreaService(rules);
            var groups = new ProcessGroupService(rules);
            var processes = new ProcessService(rules);
            var assets = new AssetService(rules);
            var assetTypes = new AssetTypeService(rules);
            var processAssets = new ProcessAssetService(rules);

            var area = new KnowledgeArea { Name = "Integration", Definition = "Unifies the processes" };
            areas.SaveKnowledgeArea(area);
            var group = new ProcessGroup { Name = "Planning", Description = "Plans the work" };
            groups.SaveProcessGroup(group);
            var process = new Process { Name = "Develop Charter", Chapter = "4.1", KnowledgeAreaId = area.Id, ProcessGroupId = group.Id };
            processes.SaveProcess(process);
            var asset = new Asset { Name = "Charter", Description = "The project charter" };
            assets.SaveAsset(asset);
            var assetType = new AssetType { Name = "Output", OrderBy = 1 };
            assetTypes.SaveAssetType(assetType);
            processAssets.SaveProcessAsset(new ProcessAsset { ProcessId = process.Id, AssetId = asset.Id, AssetTypeId = assetType.Id });

            // Saving the same, already saved object again with a changed Definition is the update
            // step.
            area.Definition = "Unifies and coordinates the processes";
            areas.SaveKnowledgeArea(area);

            foreach (var a in areas.GetKnowledgeAreaCollection())
                Console.WriteLine("Knowledge area {0}: {1} - {2}; processes: {3}", a.Id, a.Name, a.Definition, string.Join(", ", a.Processes.Select(p => p.Name)));
            foreach (var g in groups.GetProcessGroupCollection())
                Console.WriteLine("Process group {0}: {1}; processes: {2}", g.Id, g.Name, g.Process.Count);
            foreach (var p in processes.GetProcessCollection().WithChapter(4))
                Console.WriteLine("Process {0} {1} in {2} / {3}; assets: {4}", p.Chapter, p.Name, p.KnowledgeArea.Name, p.ProcessGroup.Name,
                    string.Join(", ", p.ProcessAssets.Select(pa => pa.Asset.Name + " (" + pa.AssetType.Name + ")")));
            foreach (var t in assetTypes.GetAssetTypeCollection())
                Console.WriteLine("Asset type {0}: {1}", t.Id, t.Name);
            // Single throws unless exactly one asset has this Id, so a duplicate or a missing row
            // stops the run here.
            Console.WriteLine("Asset by id: {0}", assets.GetAssetCollection().WithId(asset.Id).Single().Name);
            Console.WriteLine("Process by id: {0}", processes.GetProcess(process.Id).Name);
            Console.WriteLine("Knowledge area by id: {0}", areas.GetKnowledgeArea(area.Id).Name);

            // First throws if the process has no asset links, so this depends on the link saved
            // above.
            processAssets.DeleteProcessAsset(processAssets.GetProcessAssetCollection().WithProcess(process.Id).First());
            Console.WriteLine("Process assets after delete: {0}", processAssets.GetProcessAssetCollection().Count());
            Console.WriteLine("Valid: {0}", rules.IsValid);
        }
    }
}
