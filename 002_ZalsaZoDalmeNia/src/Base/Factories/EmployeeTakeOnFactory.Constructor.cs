/*
 * Gives the partial factory class its parameterless constructor, which adds no setup beyond the
 * base class.
 */
using System;
using ZalsaZo.Shared.Ado;
using ZalsaZo.Shared.Extensions;
using ZalsaZo.Shared.Factories;
using ZalsaZo.Shared.Helpers;
using ZalsaZo.DalmeNia.Constants;
using VIP.Base.BaseBO.Employee;

using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Responses.Employee;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    public partial class EmployeeTakeOnFactory : APIFactoryBase, IAPIFactory, IDisposable
    {
        /// <summary>
        /// Runs only the APIFactoryBase constructor, so any initial state comes from there.
        /// </summary>
        public EmployeeTakeOnFactory() : base()
        {
        }
    }
}
