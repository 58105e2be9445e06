/*
 * A sealed detail controller over a MaskDetailContex that implements IParentGridManipulator
 * explicitly. Each of that interface's three members throws NotSupportedException, so any caller
 * using this controller as a parent grid gets an exception. The controller takes no constructor
 * dependencies.
 */
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    using System;
    using System.Data.SqlTypes;

    using APP_Resource = MELDADEX.APP.Resources.AppResource;

    using Central_Resource = MELDADEX.APP.Resources.CentralResource;

    using Framework;
    using IoC;

    using ViewModels;
    using ViewModels.Enums;
    using Interfaces.Extensions;

    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;

    using MELDADEX.Central.Manager.Interfaces;
    using MELDADEX.Central.Manager.Services.Extensions;
    using MELDADEX.Central.Models;
    

    public sealed class MaskEditorDetailController :
        BaseDetailController<MaskDetailContex>, IParentGridManipulator
    {
        /// <summary>
        /// Explicit implementations are only reachable through an IParentGridManipulator reference,
        /// and every such call throws.
        /// </summary>
        DetailContext IParentGridManipulator.GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new System.NotSupportedException();
        }

        Task IParentGridManipulator.RefreshDataAsync()
        {
            throw new System.NotSupportedException();
        }

        void IParentGridManipulator.SelectRecordWithID(object currentRecordId)
        {
            throw new System.NotSupportedException();
        }

        #region Instantiation

        /// <summary>
        /// Nothing is passed in or set up here.
        /// </summary>
        public MaskEditorDetailController()
        {            
        }

        #endregion

        #region Actions methods

        public async Task InitializeAsync(MaskEditorDetailController context)
        {
        }

        #endregion
    }
}
