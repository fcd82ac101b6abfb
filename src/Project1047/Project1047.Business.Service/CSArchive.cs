/*
 * Exposes the shared base archive service under this project's namespace, adding only a
 * parameterless constructor.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;

using Base.Business.Entities;
using Base.Business.Service;
using Base.Data.DataAccess;

namespace Project1047.Business.Service
{
    [Serializable]
    public class CSArchive : Base.Business.Service.CSArchive
    {
        public CSArchive() : base() { }
    }
}
