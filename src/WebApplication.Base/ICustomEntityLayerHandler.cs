using System;

using Welravia.Library.Utils;

namespace WebApplication.Base
{
    //the project's hooks, called by the web application's entity layer
    public interface ICustomEntityLayerHandler
    {
        Action<string> ClearCacheByKey { get; set; }
        void PopulateGetByPrimaryKey(int AuthUserID, object AppSettings, object Item, bool DeepLoad);
        object Save(int AuthUserID, object AppSettings, bool IsAddNew, object Item, string SaveComment, CConnectionTx CnnTx, bool DeepSave);
    }
}
