/*
 * Generated service for product resources that wraps CDAProductResource1047 with transaction
 * handling and archiving. Save and the two Delete paths each resolve a connection transaction and
 * write an archive record through CSArchive when the entity asks for one. They commit on success,
 * roll back and rethrow on failure, and close the transaction at the end. The shorter Save and
 * Delete overloads only fill in defaults (a null transaction, no deep save) and forward to the
 * fullest one. Lookup, search and action methods create a data-access object on each call and
 * return its result unchanged.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;
using Welravia.Web.Utils;

using Base.Business.Entities;
using Base.Data.DataAccess;
using Base.Business.Service;


using Project1047.Business.Entities;
using Project1047.Data.DataAccess;

namespace Project1047.Business.Service.Generated
{
	public class CSProductResource1047Base
	{
		/// <summary>
		/// Each convenience overload forwards to the six-argument Save, using null for a missing
		/// cnnTx and false for a missing deepSave.
		/// </summary>
		public virtual CEProductResource1047 Save(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047, string saveComment)
        {
            return Save(AuthUserID, appSettings, ProductResource1047, saveComment, null, false);
        }
        public virtual CEProductResource1047 Save(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047, string saveComment, bool deepSave)
        {
			return Save(AuthUserID, appSettings, ProductResource1047, saveComment, null, deepSave);
		}
		
		public virtual CEProductResource1047 Save(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047, string saveComment, CConnectionTx cnnTx)
        {
            return Save(AuthUserID, appSettings, ProductResource1047, saveComment, cnnTx, false);
        }
        /// <summary>
        /// Saves the item, then archives the returned object rather than the argument, so the
        /// archive reflects what the data layer handed back, including its TransactionID.
        /// </summary>
        public virtual CEProductResource1047 Save(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047, string saveComment, CConnectionTx cnnTx, bool deepSave)
		{
		    // Every write below uses this resolved transaction, so the entity row and its archive
		    // row commit or roll back together.
		    cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
		    try
			{
				var da = new CDAProductResource1047();

				CEProductResource1047 retItem = da.Save(AuthUserID, ProductResource1047, cnnTx);
				// ShouldArchive on the saved entity decides whether an archive record is written
				// at all; when it is false, only the entity save is committed.
				if (retItem.ShouldArchive())
				{
					// The transaction ID goes through CLibraryUtils.ForceInt, and the caller's
					// saveComment becomes the archive comment, while the comment argument of the
					// archive service's own Save is left empty.
					var archive = new CEArchive(retItem, CLibraryUtils.ForceInt(retItem.TransactionID), saveComment);
					// The unqualified CSArchive resolves to
					// Project1047.Business.Service.CSArchive, because that enclosing namespace is
					// searched before the file's using directives.
					archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
				}

				// Commit comes only after both writes; an exception from either one jumps to the
				// rollback below.
				cnnTx.Commit();
                
				return retItem;
			}
			catch (Exception ex)
			{
				cnnTx.Rollback();
                throw ex;
            }
			finally
			{
				// Close runs after commit and after rollback alike, so the transaction is released
				// even while an exception propagates.
				cnnTx.Close();
			}
		}

        /// <summary>
        /// Forwards with a null transaction to the overload that commits, rolls back and closes on
        /// its own.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047)
        {
            Delete(AuthUserID, appSettings, ProductResource1047, null);
        }
        /// <summary>
        /// Deletes one product resource inside one transaction. It optionally archives the resource
        /// with the comment "Deleted", logs it under Deleted\, records its archives, and then
        /// removes the row.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEProductResource1047 ProductResource1047, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
            {
				// The archive and log steps run before the row delete, so a failure in any of them
				// stops the delete and rolls back whatever was already written.
				if (ProductResource1047.ShouldArchive())
				{
					CEArchive archive = new CEArchive(ProductResource1047, CLibraryUtils.ForceInt(ProductResource1047.TransactionID), "Deleted");
					archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
				}
				CLibraryUtils.LogEntity(appSettings, ProductResource1047, "Deleted\\");
				// LogArchives runs for every deleted resource, whether or not ShouldArchive was
				// true.
				new CSArchive().LogArchives(AuthUserID, appSettings, ProductResource1047, "Deleted\\", true, cnnTx);

                var da = new CDAProductResource1047();
                da.Delete(AuthUserID, ProductResource1047, cnnTx);
                cnnTx.Commit();
            }
            catch (Exception ex)
            {
                cnnTx.Rollback();
                throw ex;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEProductResource1047s ProductResource1047s)
        {
            Delete(AuthUserID, appSettings, ProductResource1047s, null);
        }
        /// <summary>
        /// Archives and logs each item in turn, then deletes the whole collection with one
        /// data-access call and one commit. An empty collection skips the loop and still reaches
        /// that call. A null collection throws in the foreach and is rolled back.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEProductResource1047s ProductResource1047s, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
			{
                foreach(CEProductResource1047 item in ProductResource1047s)
				{
					if (item.ShouldArchive())
					{
						CEArchive archive = new CEArchive(item, CLibraryUtils.ForceInt(item.TransactionID), "Deleted");
						archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
					}
					CLibraryUtils.LogEntity(appSettings, item, "Deleted\\");
					new CSArchive().LogArchives(AuthUserID, appSettings, item, "Deleted\\", true, cnnTx);
				}

                var da = new CDAProductResource1047();
                da.Delete(AuthUserID, ProductResource1047s, cnnTx);
                cnnTx.Commit();
            }
            catch (Exception ex)
            {
                cnnTx.Rollback();
                throw ex;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        public virtual CEProductResource1047 GetByPrimaryKey(int AuthUserID, int ProductResource_ID)

        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetByPrimaryKey(AuthUserID, ProductResource_ID);
        }

        public virtual CEProductResource1047 GetByPrimaryKey(int AuthUserID, int ProductResource_ID, bool Deep_Load)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetByPrimaryKey(
                AuthUserID, ProductResource_ID                );
        }

        /// <summary>
        /// Passes sort column NONE, ascending order, and 0 for both page size and page number to
        /// the data-access query.
        /// </summary>
        public virtual CEProductResource1047s GetByForeignKey(int AuthUserID)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetByForeignKey(AuthUserID, enColProductResource1047.NONE, true, 0, 0);
        }
        public virtual CEProductResource1047s GetByForeignKey(int AuthUserID, enColProductResource1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            CDAProductResource1047 da = new CDAProductResource1047();

			return da.GetByForeignKey(
				AuthUserID, SortColumn, SortAscending, PageSize, PageNum);
        }
        

        /// <summary>
        /// The parameter order here (keyword, then paging, then sort) differs from GetByForeignKey
        /// and is kept the same in the data-access call.
        /// </summary>
        public virtual CEProductResource1047s GetSearchByForeignKey(int AuthUserID, string Keyword, int PageSize, int PageNum, enColProductResource1047 SortColumn, bool SortAscending)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetSearchByForeignKey(
                AuthUserID, Keyword, PageSize, PageNum, SortColumn, SortAscending);
        }


        public virtual CEProductResource1047s GetAll(int AuthUserID)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetAll(AuthUserID);
        }

        

        public virtual CEProductResource1047s GetSearch(int AuthUserID, string Keyword, int PageSize, int PageNum)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetSearch(AuthUserID, Keyword, PageSize, PageNum);
        }


        public virtual CEProductResource1047s GetSearchTop(int AuthUserID, string Keyword, int TopNum)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.GetSearchTop(AuthUserID, Keyword, TopNum);
        }

        public virtual CValidationResult Validate(int AuthUserID, CEProductResource1047 ProductResource1047)
        {
            CValidationResult results = new CValidationResult();

            return results;
        }

        /// <summary>
        /// Each action method creates a fresh data-access object and returns its result as is; the
        /// single variants return one entity and the multiple variants a collection.
        /// </summary>
        public virtual CEProductResource1047 PerformActionSingle(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.PerformActionSingle(AuthUserID, action);
        }

        public virtual CEProductResource1047s PerformActionMultiple(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.PerformActionMultiple(AuthUserID, action);
        }

        public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.PerformActionSingleCustom(AuthUserID, action);
        }

        public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAProductResource1047 da = new CDAProductResource1047();
            return da.PerformActionMultipleCustom(AuthUserID, action);
        }

        /// <summary>
        /// Unlike Save and Delete, this overload and the next hand the caller's cnnTx straight to
        /// the data layer. They never commit, roll back or close it, so the caller stays
        /// responsible for finishing the transaction.
        /// </summary>
        public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action, CConnectionTx cnnTx)
        {
            var da = new CDAProductResource1047();
            return da.PerformActionSingleCustom(AuthUserID, action, cnnTx);
        }

        public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action, CConnectionTx cnnTx)
        {
            var da = new CDAProductResource1047();
            return da.PerformActionMultipleCustom(AuthUserID, action, cnnTx);
        }



        
	}
}
