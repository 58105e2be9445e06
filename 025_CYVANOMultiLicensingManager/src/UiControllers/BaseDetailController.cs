#region

using System;
using System.Linq;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.ViewModels;
#endregion

namespace CYVANO.MultiLicensingManager.UiControllers
{
    /// <summary>
    /// Steps through the grid rows held in a DetailContext. Subclasses must override
    /// InitializeByDataRowAsync, because the base version throws.
    /// </summary>
    public abstract class BaseDetailController<T> where T : DetailContext
    {
        protected T _context;
        
        protected virtual void SetContext(T context)
        {
            _context = context;
            
        }

        protected virtual Task InitializeByDataRowAsync(int rowIndex)
        {
            throw new NotImplementedException("You need to override method InitializeByDataRowAsync if you inherit from BaseDetailController<T>");
        }

        public virtual Task PrevAsync()
        {
            //if there is no valid current index, we do nothing
            if (_context.CurrentRowIndex < 0) return Task.FromResult(0);
            // Indexes are not bounds-checked here: at the first row this passes -1, and at the
            // last row Next passes GridRows.Length.
            return InitializeByDataRowAsync(_context.CurrentRowIndex - 1);
        }

        public virtual Task NextAsync()
        {
            //if there is no valid current index, we do nothing
            if (_context.CurrentRowIndex < 0) return Task.FromResult(0);
            return InitializeByDataRowAsync(_context.CurrentRowIndex + 1);
        }

        public virtual Task FirstAsync()
        {
            //if there is no valid current index, we do nothing
            if (_context.CurrentRowIndex < 0) return Task.FromResult(0);
            // First and Last also do nothing while the current index is -1.
            return InitializeByDataRowAsync(0);
        }

        public virtual Task LastAsync()
        {
            //if there is no valid current index, we do nothing
            if (_context.CurrentRowIndex < 0) return Task.FromResult(0);
            return InitializeByDataRowAsync(_context.GridRows.Length - 1);
        }
    }
}
