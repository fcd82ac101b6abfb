/*
 * Exercises the project services end to end on the test database. It covers saves, deletes, reads,
 * searches, paging and custom SQL actions for user details and product resources, the
 * project-level deep save, the user and scenario list filters, the user modification key and
 * offline scenario sync. Archives and Logged reduce the archive table and the deletion log folder
 * to short strings, so a test can compare one value. Select builds an action with @id bound to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Base.Business.Entities;
using Base.Data.DataAccess;
using Project1047.Business.Entities;
using Project1047.Business.Service;
using WebApplication.Base;
using Welravia.Library.Utils;
using Xunit;

namespace Project1047.Tests
{
    public class ServiceTests : Database
    {
        private static string Archives()
        {
            // Each archive row shows as its save comment followed by the entity version it
            // recorded, e.g. "new1" for a first save made with comment "new".
            return string.Join(",", new CDAArchive().GetAll(1).Select(a => a.Comment + a.EntityTransactionID));
        }

        private string Logged()
        {
            // Files are grouped by the part of their name before the first underscore and listed
            // as that prefix and a count, sorted by prefix, e.g. "CEArchive 4".
            return string.Join(",", Directory.GetFiles(Path.Combine(settings.LogFolder, "Deleted"))
                .GroupBy(f => Path.GetFileName(f).Split('_')[0]).OrderBy(g => g.Key).Select(g => g.Key + " " + g.Count()));
        }

        private static Action Select(string sql, Type type)
        {
            return new Action { Sql = sql, Parameters = new Dictionary<string, object> { { "@id", 1 } }, EntityType = type };
        }

        [Fact]
        public void UserDetailSave()
        {
            var service = new CSUserDetail1047();
            // The new detail comes back at version 1 and the next save makes it 2; each save adds
            // one archive row, giving "new1,phone2".
            CEUserDetail1047 detail = service.Save(1, settings, new CEUserDetail1047 { UserID = 7 }, "new");
            detail.Phone = "555";
            Assert.Equal(2, service.Save(1, settings, detail, "phone").TransactionID);
            Assert.Equal("555", service.GetByPrimaryKey(1, 7).Phone);
            Assert.Equal("new1,phone2", Archives());
            Assert.NotNull(service.Validate(1, detail));
        }

        [Fact]
        public void UserDetailDelete()
        {
            var service = new CSUserDetail1047();
            // One Delete overload takes a single entity and the other a list; each is used once.
            service.Delete(1, settings, service.Save(1, settings, new CEUserDetail1047 { UserID = 1 }, ""));
            service.Delete(1, settings, new CEUserDetail1047s { service.Save(1, settings, new CEUserDetail1047 { UserID = 2 }, "") });
            Assert.Empty(service.GetAll(1));
            // Deleting also removes the archive rows, and the deleted rows go to the Deleted log
            // instead: two archive files per deleted detail (4 for 2) and one file per detail.
            Assert.Equal("", Archives());
            Assert.Equal("CEArchive 4,CEUserDetail1047 2", Logged());
        }

        [Fact]
        public void UserDetailReadAndSearch()
        {
            var service = new CSUserDetail1047();
            service.Save(1, settings, new CEUserDetail1047 { UserID = 1, Company = "Acme" }, "");
            service.Save(1, settings, new CEUserDetail1047 { UserID = 2, Phone = "555" }, "");
            Assert.Equal("Acme", service.GetByPrimaryKey(1, 1, true).Company);
            // The second argument filters on UserID, so only user 2's detail returns. The paged
            // overload (sort by Phone, false, page size 1, page 1) still yields it alone.
            Assert.Equal(2, service.GetByForeignKey(1, 2).Single().UserID);
            Assert.Equal(2, service.GetByForeignKey(1, 2, enColUserDetail1047.Phone, false, 1, 1).Single().UserID);
            Assert.Equal(2, service.GetAll(1).Count);
            // "55" matches only the 555 phone; an empty search matches both rows, and top 1 keeps
            // user 1.
            Assert.Equal(2, service.GetSearch(1, "55", 0, 0).Single().UserID);
            Assert.Equal(1, service.GetSearchTop(1, "", 1).Single().UserID);
            // Restricted to user 1, "55" finds nothing, because only user 2 has that phone.
            Assert.Empty(service.GetSearchByForeignKey(1, 1, "55", 0, 0, enColUserDetail1047.NONE, true));
        }

        [Fact]
        public void UserDetailCustomActions()
        {
            var service = new CSUserDetail1047();
            service.Save(1, settings, new CEUserDetail1047 { UserID = 1, Company = "Acme" }, "");
            // Rows are ordered by UserID, so the single-result calls return user 1.
            Action action = Select("SELECT * FROM UserDetail1047 WHERE UserID >= @id ORDER BY UserID", typeof(CEUserDetail1047));
            Assert.Equal("Acme", service.PerformActionSingle(1, settings, action).Company);
            Assert.Single(service.PerformActionMultiple(1, settings, action));
            Assert.Equal("Acme", ((CEUserDetail1047)service.PerformActionSingleCustom(1, settings, action)).Company);
            Assert.Single(service.PerformActionMultipleCustom(1, settings, action));

            // Inside an uncommitted transaction, the custom calls made with that handle see the
            // second row too. Close runs without Commit, so that row is never committed.
            CConnectionTx cnnTx = CConnectionTx.GetConnectionTx(null);
            service.Save(1, settings, new CEUserDetail1047 { UserID = 2 }, "", cnnTx);
            Assert.Equal(2, service.PerformActionMultipleCustom(1, settings, action, cnnTx).Count);
            Assert.Equal(1, ((CEUserDetail1047)service.PerformActionSingleCustom(1, settings, action, cnnTx)).UserID);
            cnnTx.Close();
        }

        [Fact]
        public void ProductResourceSave()
        {
            var service = new CSProductResource1047();
            // The first resource gets ProductResourceID 1 at version 1, and saving it again with
            // the extra false argument makes it version 2, hence "1 2".
            CEProductResource1047 resource = service.Save(1, settings, new CEProductResource1047 { Name = "Guide" }, "new");
            resource.Url = "http://localhost/guide";
            resource = service.Save(1, settings, resource, "url", false);
            Assert.Equal("1 2", resource.ProductResourceID + " " + resource.TransactionID);
            Assert.Equal("http://localhost/guide", service.GetByPrimaryKey(1, 1).Url);
            Assert.Equal("new1,url2", Archives());
            Assert.NotNull(service.Validate(1, resource));
        }

        [Fact]
        public void ProductResourceDelete()
        {
            var service = new CSProductResource1047();
            // Same counts as for details: two archive files and one entity file for each delete,
            // and no archive rows left.
            service.Delete(1, settings, service.Save(1, settings, new CEProductResource1047(), ""));
            service.Delete(1, settings, new CEProductResource1047s { service.Save(1, settings, new CEProductResource1047(), "") });
            Assert.Empty(service.GetAll(1));
            Assert.Equal("", Archives());
            Assert.Equal("CEArchive 4,CEProductResource1047 2", Logged());
        }

        [Fact]
        public void ProductResourceReadAndSearch()
        {
            var service = new CSProductResource1047();
            // The rows are 1 Datasheet with a .pdf Url, 2 Manual, and 3 with no name.
            service.Save(1, settings, new CEProductResource1047 { Name = "Datasheet", Url = "http://localhost/sheet.pdf" }, "");
            service.Save(1, settings, new CEProductResource1047 { Name = "Manual" }, "");
            service.Save(1, settings, new CEProductResource1047(), "");
            Assert.Equal("Manual", service.GetByPrimaryKey(1, 2, true).Name);
            // A missing key gives null rather than throwing.
            Assert.Null(service.GetByPrimaryKey(1, 9));
            Assert.Equal(new[] { 1, 2, 3 }, service.GetByForeignKey(1).Select(r => r.ProductResourceID));
            // Sorting by Name with false gives Manual, Datasheet, then the unnamed row. Pages of
            // two then make page 1 {2, 1} and page 2 {3}.
            Assert.Equal(new[] { 2, 1 }, service.GetByForeignKey(1, enColProductResource1047.Name, false, 2, 1).Select(r => r.ProductResourceID));
            Assert.Equal(3, service.GetByForeignKey(1, enColProductResource1047.Name, false, 2, 2).Single().ProductResourceID);
            Assert.Equal(3, service.GetAll(1).Count);
            Assert.Equal(3, service.GetSearch(1, "", 0, 0).Count);
            // Search also looks in Url and ignores case: "PDF" finds only the .pdf Url.
            Assert.Equal(1, service.GetSearch(1, "PDF", 0, 0).Single().ProductResourceID);
            // "a" matches Datasheet and Manual, and top 1 keeps ID 1.
            Assert.Equal(1, service.GetSearchTop(1, "a", 1).Single().ProductResourceID);
            // The same two matches, sorted by Name with false, come back Manual then Datasheet.
            Assert.Equal(new[] { 2, 1 }, service.GetSearchByForeignKey(1, "a", 0, 0, enColProductResource1047.Name, false).Select(r => r.ProductResourceID));
        }

        [Fact]
        public void ProductResourceCustomActions()
        {
            var service = new CSProductResource1047();
            service.Save(1, settings, new CEProductResource1047 { Name = "Manual" }, "");
            // The action orders by Name, so a row whose name sorts before Manual becomes the
            // single result.
            Action action = Select("SELECT * FROM ProductResource1047 WHERE ProductResourceID >= @id ORDER BY Name", typeof(CEProductResource1047));
            Assert.Equal("Manual", service.PerformActionSingle(1, settings, action).Name);
            Assert.Single(service.PerformActionMultiple(1, settings, action));
            Assert.Equal("Manual", ((CEProductResource1047)service.PerformActionSingleCustom(1, settings, action)).Name);
            Assert.Single(service.PerformActionMultipleCustom(1, settings, action));

            CConnectionTx cnnTx = CConnectionTx.GetConnectionTx(null);
            service.Save(1, settings, new CEProductResource1047 { Name = "Atlas" }, "", cnnTx);
            // Atlas, saved only inside the open transaction, sorts ahead of Manual, so it is
            // returned first, and two rows are seen.
            Assert.Equal("Atlas", ((CEProductResource1047)service.PerformActionSingleCustom(1, settings, action, cnnTx)).Name);
            Assert.Equal(2, service.PerformActionMultipleCustom(1, settings, action, cnnTx).Count);
            cnnTx.Close();
        }

        [Fact]
        public void DeepSaveThroughTheHandler()
        {
            ICustomEntityLayerHandler handler = new CSProject1047();
            var user = (CUserItem1047)handler.Save(1, settings, false,
                new CUserItem1047 { UserID = 5, UserDetail = new CEUserDetail1047 { Company = "Acme" } }, "", null, true);
            Assert.Equal("5 1", user.UserDetail.UserID + " " + user.UserDetail.TransactionID);
            Assert.Equal("Acme", new CSUserDetail1047().GetByPrimaryKey(1, 5).Company);
        }

        [Fact]
        public void UserList()
        {
            AddUsers();
            // No deleted, username, email, request-access, search or role filter. Sorting by
            // Username with false gives carol, bob, admin, and page size 1, page 1 keeps carol,
            // whose detail row brings Company Acme.
            CUserItem1047s users = new CSProject1047().UserGetByForeignKeyFilterv2(1, -1, "", "", -1, "", 0, enColCUserItem1047.Username, false, 1, 1);
            Assert.Equal("carol Acme", users.Single().Username + " " + users[0].UserDetail.Company);
        }

        //each filter's value that does not filter against those that do; the role filter for two auth users
        [Theory]
        [InlineData(1, 0, null, null, -1, null, 0, "admin,carol")]
        [InlineData(1, 1, "", "", -1, "", 0, "bob")]
        [InlineData(1, -1, "bob", "", -1, "", 0, "bob")]
        [InlineData(1, -1, "", "carol@localhost", -1, "", 0, "carol")]
        [InlineData(1, -1, "", "", 0, "", 0, "admin,bob")]
        [InlineData(1, -1, "", "", 1, "", 0, "carol")]
        [InlineData(1, -1, "", "", -1, "55", 0, "carol")]
        [InlineData(1, -1, "", "", -1, "", 1, "admin,bob,carol")]
        [InlineData(2, -1, "", "", -1, "", 1, "bob,carol")]
        public void UserListFilters(int authUserID, int isDeleted, string username, string email, int isRequestAccessEmail, string search, int isFilterRoleAccess, string expected)
        {
            // isDeleted 0 or 1 keeps users 1 and 3, or user 2 alone, and null filters nothing.
            // "55" matches user 3 through the detail's phone. With the role filter on, auth user 1
            // (role 1) sees all three users and auth user 2 (role 2) sees users 2 and 3 only.
            AddUsers();
            Assert.Equal(expected, Names(new CSProject1047().UserGetByForeignKeyFilterv2(authUserID, isDeleted, username, email, isRequestAccessEmail,
                search, isFilterRoleAccess, enColCUserItem1047.NONE, true, 0, 0)));
        }

        [Fact]
        public void UserModificationKey()
        {
            var project = new CSProject1047();
            var service = new CSUserDetail1047();
            string key = project.GetUserModificationKey(1);
            CEUserDetail1047 detail = service.Save(1, settings, new CEUserDetail1047 { UserID = 1 }, "");
            string saved = project.GetUserModificationKey(1);
            // Saving a user detail changes the key; saving a product resource leaves it alone, and
            // deleting the detail changes it again.
            Assert.NotEqual(key, saved);
            new CSProductResource1047().Save(1, settings, new CEProductResource1047(), "");
            Assert.Equal(saved, project.GetUserModificationKey(1));
            service.Delete(1, settings, detail);
            Assert.NotEqual(saved, project.GetUserModificationKey(1));
        }

        //null, 0 and empty do not filter
        [Theory]
        [InlineData(0, null, null, "", null, "Base case,Best case,Worst")]
        [InlineData(2, null, null, null, "", "Best case,Worst")]
        [InlineData(0, 2, null, null, null, "Best case")]
        [InlineData(0, null, 0, null, null, "Best case")]
        [InlineData(0, null, null, "m2", null, "Worst")]
        [InlineData(0, null, null, null, "case", "Base case,Best case")]
        public void ScenarioList(short shareTypeID, int? userID, int? isDefault, string modelID, string name, string expected)
        {
            // Base case is share 1, user 1, default 1, m1; Best case is share 2, user 2, default
            // 0, m1; Worst is share 2 with no user or default, m2. ShareTypeID 0 filters nothing,
            // but IsDefault 0 keeps Best case alone, since Worst's NULL does not match it. "case"
            // matches both names containing it.
            Execute("INSERT INTO ModelScenario (ShareTypeID, UserID, IsDefault, ModelID, Name, TransactionID) VALUES"
                + " (1, 1, 1, 'm1', 'Base case', 1), (2, 2, 0, 'm1', 'Best case', 1), (2, NULL, NULL, 'm2', 'Worst', 1)");
            Assert.Equal(expected, Names(new CSProject1047().ModelScenarioGetByForeignKey1047(1, shareTypeID, userID, isDefault, modelID, name,
                enColModelScenario.NONE, true, 0, 0)));
        }

        [Fact]
        public void OfflineSync()
        {
            var service = new CSProject1047();
            CEModelScenarios scenarios = service.SyncOfflineModelScenarios(1, settings, new CEModelScenarios
                { new CEModelScenario { Name = "a" }, new CEModelScenario { Name = "b" }, new CEModelScenario { Name = "c" } }, null, null, false);
            // Three new scenarios without an ID get ScenarioIDs 1, 2 and 3 in list order.
            Assert.Equal(new[] { 1, 2, 3 }, scenarios.Select(s => s.ScenarioID));
            // This raises scenario 2's stored version behind the service, while its client copy
            // stays at 1.
            Execute("UPDATE ModelScenario SET TransactionID = 2 WHERE ScenarioID = 2");
            CEModelScenario renamed = scenarios[0];
            renamed.Name = "a2";
            // This call saves the renamed scenario 1 and a new d, and deletes 3, the
            // behind-version 2 and ID 9, which has no row. It does not throw, and only a2 and d
            // remain.
            CEModelScenarios result = service.SyncOfflineModelScenarios(1, settings,
                new CEModelScenarios { renamed, new CEModelScenario { Name = "d" } },
                new CEModelScenarios { scenarios[2], scenarios[1], new CEModelScenario { ScenarioID = 9, TransactionID = 1 } }, null, false);
            // a2 is at version 2 after its one update, and d is at 1 as a new row.
            Assert.Equal("a2 2,d 1", string.Join(",", result.Select(s => s.Name + " " + s.TransactionID)));
            Assert.Equal("a2,d", Names(new CDAModelScenario().GetAll(1)));

            // Saving renamed again and deleting d in one call throws DBConcurrencyException, and
            // both rows are still stored afterwards.
            Assert.Throws<DBConcurrencyException>(() => service.SyncOfflineModelScenarios(1, settings,
                new CEModelScenarios { renamed }, new CEModelScenarios { result[1] }, null, false));
            Assert.Equal("a2,d", Names(new CDAModelScenario().GetAll(1)));
        }
    }
}
