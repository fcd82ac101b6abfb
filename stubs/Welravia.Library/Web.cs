// Stand-in for the maker's Welravia library (Welravia.Web.Utils), which cannot be had.
using System;
using System.Collections.Generic;

namespace Welravia.Web.Utils
{
    //a custom action that the web layer asks a service to perform
    public interface IServiceAction
    {
        string Sql { get; }
        IDictionary<string, object> Parameters { get; }
        Type EntityType { get; }
    }
}
