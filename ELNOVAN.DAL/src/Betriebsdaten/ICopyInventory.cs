/*
 * Declares an asynchronous contract for checking, listing, copying and deleting one
 * business-object type, with every call scoped by a mandant id and a year.
 */
using ELNOVAN.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Betriebsdaten
{
    public interface ICopyInventory<TBusinessObject> where TBusinessObject : BusinessObject
    {
        Task<bool> HasDataAsync(Guid mandantId, int year);

        /// <summary>
        /// Copies one object into the given year; the interface leaves the meaning of the returned
        /// bool to implementations.
        /// </summary>
        Task<bool> CopyDataAsync(Guid mandantId, TBusinessObject businessObjectToCopy, int newYear);

        Task<List<TBusinessObject>> GetListByYear(Guid mandantId, int oldYear);

        Task<int> DeleteAsync(Guid mandantId, int yearToDelete);
    }
}
