// Stand-in for the maker's Welravia library (Welravia.Library.Entities), which cannot be had.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Welravia.Library.Entities
{
    [Serializable]
    public class CEntityBase
    {
        //the row's version: 0 until first saved, one more at each save
        public int TransactionID { get; set; }

        public virtual bool ShouldArchive()
        {
            return true;
        }

        public static PropertyInfo KeyOf(Type type)
        {
            return type.GetProperties().First(p => p.IsDefined(typeof(KeyAttribute), true));
        }
    }

    [Serializable]
    public class CEAppSettings
    {
        public string LogFolder { get; set; }
    }

    [Serializable]
    public class CValidationResult
    {
    }

    [Serializable]
    public class CEntityArrayReturn : List<CEntityBase>
    {
    }
}
