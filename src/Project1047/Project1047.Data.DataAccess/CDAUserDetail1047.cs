/*
 * Reads the details of one user, in a chosen sort order and page, optionally narrowed to those
 * whose text columns contain a keyword.
 */
using System;

using Base.Data.DataAccess;

using Project1047.Business.Entities;

namespace Project1047.Data.DataAccess
{
    public class CDAUserDetail1047 : CDataAccess<CEUserDetail1047, CEUserDetail1047s, enColUserDetail1047>
    {
        public CEUserDetail1047s GetByForeignKey(int AuthUserID, int User_ID, enColUserDetail1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            return Select(null, "UserID = @p0", SortColumn, SortAscending, PageSize, PageNum, User_ID);
        }

        public CEUserDetail1047s GetSearchByForeignKey(int AuthUserID, int User_ID, string Keyword, int PageSize, int PageNum, enColUserDetail1047 SortColumn, bool SortAscending)
        {
            // SearchWhere owns @p0 for the keyword, so the user ID goes in after it as @p1. An
            // empty keyword leaves only the UserID test.
            return Select(null, SearchWhere + " AND UserID = @p1", SortColumn, SortAscending, PageSize, PageNum, "%" + Keyword + "%", User_ID);
        }
    }
}
