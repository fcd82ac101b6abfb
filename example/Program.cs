/*
 * Seeds two users into the database named by the first argument and then drives the project
 * services in turn; the second argument is the log folder. The user rows go in directly through a
 * CConnectionTx and are committed and closed before any service runs. Then comes a save of user 2
 * with a new detail through the entity layer hook, a user listing, the modification key, a
 * scenario sync and query, and two product resource saves with a keyword search. Last, the saved
 * detail is deleted using the object the save returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.Business.Entities;
using Project1047.Business.Entities;
using Project1047.Business.Service;
using WebApplication.Base;
using Welravia.Library.Entities;
using Welravia.Library.Utils;

//does the host's part: Example.exe <database made from src/schema.sql> <log folder>
class Program
{
    static void Main(string[] args)
    {
        // Set first, since every later call reaches the database through CConnectionTx.
        CConnectionTx.ConnectionString = "Data Source=" + args[0];
        var settings = new CEAppSettings { LogFolder = args[1] };
        var tx = CConnectionTx.GetConnectionTx(null);
        // The users get fixed IDs so that later calls can name ann as the acting user 1 and ben as
        // user 2.
        tx.CreateCommand("INSERT INTO User (UserID, Username, Email, RoleID) VALUES (1, 'ann', 'ann@localhost', 1), (2, 'ben', 'ben@localhost', 2)",
            new Dictionary<string, object>()).ExecuteNonQuery();
        tx.Commit();
        tx.Close();
        Console.WriteLine("users added: ann, ben");

        var project = new CSProject1047();
        // The hook is typed on object, so the item goes in untyped and the result is cast back to
        // CUserItem1047.
        var user = (CUserItem1047)((ICustomEntityLayerHandler)project).Save(1, settings, false,
            new CUserItem1047 { UserID = 2, UserDetail = new CEUserDetail1047 { Company = "Acme" } }, "", null, true);
        Console.WriteLine("deep save: detail of user " + user.UserDetail.UserID + ", version " + user.UserDetail.TransactionID);
        Console.WriteLine("users: " + string.Join(", ", project.UserGetByForeignKeyFilterv2(1, -1, "", "", -1, "", 0, enColCUserItem1047.NONE, true, 0, 0)
            .Select(u => (u.Username + " " + u.UserDetail?.Company).Trim())));
        Console.WriteLine("user modification key: " + project.GetUserModificationKey(1));

        project.SyncOfflineModelScenarios(1, settings,
            new CEModelScenarios { new CEModelScenario { UserID = 1, Name = "Base case" }, new CEModelScenario { UserID = 1, Name = "Best case" } }, null, null, false);
        Console.WriteLine("synced scenarios: " + string.Join(", ", project.ModelScenarioGetByForeignKey1047(1, 0, 1, null, "", "", enColModelScenario.NONE, true, 0, 0)
            .Select(s => s.ScenarioID + " " + s.Name)));

        var resources = new CSProductResource1047();
        resources.Save(1, settings, new CEProductResource1047 { Name = "Manual" }, "");
        resources.Save(1, settings, new CEProductResource1047 { Name = "Datasheet" }, "");
        Console.WriteLine("product resources found for 'man': " + string.Join(", ", resources.GetSearch(1, "man", 0, 0).Select(r => r.ProductResourceID + " " + r.Name)));

        // Passes the detail returned by the save, which holds the stored row's TransactionID,
        // rather than the one built for the save.
        new CSUserDetail1047().Delete(1, settings, user.UserDetail);
        Console.WriteLine("detail of user 2 deleted and logged; user modification key: " + project.GetUserModificationKey(1));
    }
}
