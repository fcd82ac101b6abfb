/*
 * Checks service rules. A save or delete that carries an older TransactionID throws
 * DBConcurrencyException and changes nothing. A service given the caller's transaction leaves
 * committing to the caller. A deep save happens only when every condition for it holds.
 */
using System.Data;
using Base.Data.DataAccess;
using Project1047.Business.Entities;
using Project1047.Business.Service;
using WebApplication.Base;
using Welravia.Library.Utils;
using Xunit;

namespace Project1047.Tests
{
    public class RuleTests : Database
    {
        [Fact]
        public void SaveAndDeleteOfAnOlderVersionThrowAndChangeNothing()
        {
            var service = new CSUserDetail1047();
            CEUserDetail1047 old = service.Save(1, settings, new CEUserDetail1047 { UserID = 1, Company = "Acme" }, "");
            // Saving a freshly loaded copy raises the stored version to 2, so old, still at 1, is
            // now stale.
            service.Save(1, settings, service.GetByPrimaryKey(1, 1), "");
            old.Company = "Old";
            Assert.Throws<DBConcurrencyException>(() => service.Save(1, settings, old, ""));
            Assert.Throws<DBConcurrencyException>(() => service.Delete(1, settings, new CEUserDetail1047s { old }));
            CEUserDetail1047 stored = service.GetByPrimaryKey(1, 1);
            Assert.Equal("Acme 2", stored.Company + " " + stored.TransactionID);
            // Two archive rows, one for each successful save; the two failed calls add none.
            Assert.Equal(2, new CDAArchive().GetAll(1).Count);
        }

        [Fact]
        public void AServiceInsideATransactionLeavesItToItsOwner()
        {
            CConnectionTx cnnTx = CConnectionTx.GetConnectionTx(null);
            new CSProject1047().Save(1, settings, false, new CUserItem1047 { UserID = 1, UserDetail = new CEUserDetail1047() }, "", cnnTx, true);
            // The rollback removes the deep-saved detail, which shows that the service did not
            // commit the caller's transaction itself.
            cnnTx.Rollback();
            cnnTx.Close();
            Assert.Null(new CSUserDetail1047().GetByPrimaryKey(1, 1));
        }

        [Fact]
        public void DeepSaveNeedsDeepSaveAUserIDAndADetail()
        {
            ICustomEntityLayerHandler handler = new CSProject1047();
            // Each of these calls misses one condition: DeepSave is false, no UserID, or no
            // UserDetail.
            handler.Save(1, settings, false, new CUserItem1047 { UserID = 1, UserDetail = new CEUserDetail1047() }, "", null, false);
            handler.Save(1, settings, false, new CUserItem1047 { UserDetail = new CEUserDetail1047() }, "", null, true);
            handler.Save(1, settings, false, new CUserItem1047 { UserID = 1 }, "", null, true);
            Assert.Empty(new CSUserDetail1047().GetAll(1));
        }
    }
}
