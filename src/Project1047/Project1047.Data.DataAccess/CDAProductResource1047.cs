/*
 * Reads product resources in a chosen sort order and page, either all of them or only those
 * matching a keyword in their text columns.
 */
using System;

using Base.Data.DataAccess;

using Project1047.Business.Entities;

namespace Project1047.Data.DataAccess
{
    //it has no foreign key: the foreign key calls cover all rows
    public class CDAProductResource1047 : CDataAccess<CEProductResource1047, CEProductResource1047s, enColProductResource1047>
    {
        public CEProductResource1047s GetByForeignKey(int AuthUserID, enColProductResource1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            return Select(null, "1 = 1", SortColumn, SortAscending, PageSize, PageNum);
        }

        public CEProductResource1047s GetSearchByForeignKey(int AuthUserID, string Keyword, int PageSize, int PageNum, enColProductResource1047 SortColumn, bool SortAscending)
        {
            // SearchWhere takes the keyword as @p0, so it is the only argument; an empty keyword
            // returns every row.
            return Select(null, SearchWhere, SortColumn, SortAscending, PageSize, PageNum, "%" + Keyword + "%");
        }
    }
}
