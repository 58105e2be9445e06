/*
 * Keeps one MatrixDimensionModel in _co for a form to work with, and writes models back to the
 * dimension and detail tables through MatrixDimensionFactory. The Load methods replace _co with a
 * new model that fills itself from the database. Save and SaveDetail first copy the model into a
 * Hashtable field. Inside one transaction they then run an update keyed on ID, and insert when no
 * row changed, writing the new identity back into the model. Deletes run in their own transaction
 * on a new connection. On any failure the transaction rolls back and the exception goes to the
 * caller.
 */
using System;
using MELDADEX.RMSPOP.Forms;
using System.Collections;
using MELDADEX.Central.Manager.WinUI.Helper;
using System.Data.SqlClient;
using System.Data;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// Overrides boBase's Clear and GetSchema; all database work is passed to
    /// MatrixDimensionFactory, some of it through the model.
    /// </summary>
    public class MatrixDimension : boBase
    {
        #region Variable Declaration
        /// <summary>
        /// The record exposed through Current. Each Load method and InitRec replaces it with a new
        /// object rather than refilling the old one.
        /// </summary>
        private MatrixDimensionModel _co;
        /// <summary>
        /// Built by AssignMatrixDim just before the factory calls in Save. The factory reads its
        /// values from here, not from the model.
        /// </summary>
        private Hashtable hsDim;
        /// <summary>
        /// Built by AssignDimensionDetail just before the factory calls in SaveDetail.
        /// </summary>
        private Hashtable hsDimDetails;
        #endregion

        #region override Functions
        /// <summary>
        /// After this, Current returns null until InitRec or a Load method sets a new model.
        /// </summary>
        public override void Clear()
        {
            this._co = null;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Starts a blank record: all numbers are 0 and all strings null. A later Save normally
        /// finds no row with ID 0 to update, so it inserts.
        /// </summary>
        public bool InitRec()
        {
            _co = new MatrixDimensionModel();
            return true;
        }
        #endregion

        #region Properties
        public MatrixDimensionModel Current
        {
            get { return _co; }
            set { _co = value; }
        }
        #endregion

        #region Public Fonction

        #region Load
        /// <summary>
        /// ID is a dimension ID. A nonzero ID loads that dimension, and 0 loads the first dimension
        /// whose ID is not 0. Returns true whenever no exception is thrown, even if nothing
        /// matched.
        /// </summary>
        public bool Load(int ID)
        {
            this.Clear();
            this._co = new MatrixDimensionModel();
            this._co.LoadDimension(ID);
            return true;
        }

        /// <summary>
        /// Runs the same steps as Load, so the model is filled from the dimension table.
        /// </summary>
        public bool LoadStyle(int ID)
        {
            this.Clear();
            this._co = new MatrixDimensionModel();
            this._co.LoadDimension(ID);
            return true;
        }

        /// <summary>
        /// Here ID is a dimension ID. The model takes the first detail row whose DimID equals it,
        /// or for 0 the first whose DimID is not 0. Title stays null because the detail query does
        /// not return it.
        /// </summary>
        public bool LoadDetail(int ID)
        {
            this.Clear();
            this._co = new MatrixDimensionModel();
            this._co.LoadDimDetail(ID);
            return true;
        }

        /// <summary>
        /// Here ID is the detail row's own ID. The join also copies the parent dimension's Title
        /// into the model.
        /// </summary>
        public bool LoadDetailByID(int ID)
        {
            this.Clear();
            this._co = new MatrixDimensionModel();
            this._co.LoadDimDetailByID(ID);
            return true;
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves one detail row. Unlike Save, it runs no uniqueness check. Example: a model with ID
        /// 0 and DimID 4 updates no row, so it is inserted and its ID becomes the new identity.
        /// </summary>
        public bool SaveDetail(MatrixDimensionModel MatrixDimension)
        {
            bool bReturnValue = false;
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = null;
                try
                {
                    tran = conn.BeginTransaction();
                    // Must run before the factory calls, which read hsDimDetails and not the
                    // model.
                    AssignDimensionDetail(MatrixDimension);
                    // Zero affected rows means no detail has this ID yet, as with a new model.
                    if (MatrixDimensionFactory.Instance.UpdateDimDetail(tran, hsDimDetails) == 0)
                    {
                        MatrixDimension.ID = MatrixDimensionFactory.Instance.InsertDimDetail(tran, hsDimDetails);
                    }
                    tran.Commit();
                    conn.Close();
                    bReturnValue = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    conn.Close();
                    throw ex;
                }
            }
            return bReturnValue;
        }

        public bool Save(MatrixDimensionModel MatrixDimension)
        {
            bool bReturnValue = false;
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = null;
                try
                {

                    tran = conn.BeginTransaction();
                    // Looks for a different dimension with the same Title. A nonzero result is
                    // that row's ID, and it stops the save with a validation message before
                    // anything is written. The current ID is excluded, so re-saving a dimension
                    // with its own title passes.
                    if (MatrixDimensionFactory.Instance.CheckTableCode("MELDADEX_ICW_Dimension", "Title", MatrixDimension.Title, conn, tran, MatrixDimension.ID) != 0)
                    {
                        throw new ValidationException(string.Format(AppResource.UNIQUE_MSG, AppResource.RECEIPTFORMAT_LBL_TITLE), null);
                    }
                    AssignMatrixDim(MatrixDimension);
                    if (MatrixDimensionFactory.Instance.UpdateMatrixDimension(tran, hsDim) == 0)
                    {
                        // Writing the identity back makes the caller's model point at the stored
                        // row, so a second Save updates it instead of inserting again.
                        MatrixDimension.ID = MatrixDimensionFactory.Instance.InsertMDimesion(tran, hsDim);
                    }
                    tran.Commit();
                    conn.Close();
                    bReturnValue = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    conn.Close();
                    throw ex;
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// Copies only the dimension columns; detail fields in the model are not sent.
        /// </summary>
        private void AssignMatrixDim(MatrixDimensionModel borMDim)
        {
            hsDim = new Hashtable();
            hsDim["ID"] = borMDim.ID;
            hsDim["HQID"] = borMDim.HQID;
            hsDim["Title"] = borMDim.Title;
            hsDim["Type"] = borMDim.Type;
        }

        private void AssignDimensionDetail(MatrixDimensionModel borDimDetail)
        {
            hsDimDetails = new Hashtable();
            hsDimDetails["ID"] = borDimDetail.ID;
            hsDimDetails["DimID"] = borDimDetail.DimID;
            hsDimDetails["Code"] = borDimDetail.Code;
            hsDimDetails["Detail"] = borDimDetail.Detail;
            hsDimDetails["Sequence"] = borDimDetail.Sequence;
            hsDimDetails["Description"] = borDimDetail.Description;
        }
        #endregion

        #region Delete
        /// <summary>
        /// ID is the dimension ID. It is used for the dimension row and as DimID for its details,
        /// so both deletes commit together or neither does. Returns true after the commit even when
        /// no row matched.
        /// </summary>
        public bool Delete(int ID)
        {
            bool bReturnValue = false;
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                SqlTransaction tran = null;
                try
                {
                    conn.Open();
                    tran = conn.BeginTransaction();
                    // This command never removes dimension 1. For ID 1 the dimension row stays,
                    // while the next call still removes its details.
                    MatrixDimensionFactory.Instance.DeleteMDimension(tran, ID);
                    MatrixDimensionFactory.Instance.DeleteAllDimDetail(tran, ID);
                    tran.Commit();
                    conn.Close();
                    bReturnValue = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    throw ex;
                }
                return bReturnValue;
            }
        }
        /// <summary>
        /// ID is the detail row's own ID; only that row is removed.
        /// </summary>
        public bool DeleteDimDetail(int ID)
        {
            bool bReturnValue = false;
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                SqlTransaction tran = null;
                try
                {
                    conn.Open();
                    tran = conn.BeginTransaction();
                    MatrixDimensionFactory.Instance.DeleteDimDetail(tran, ID);
                    tran.Commit();
                    conn.Close();
                    bReturnValue = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    throw ex;
                }
                return bReturnValue;
            }
        }

        /// <summary>
        /// Gives callers no schema DataSet.
        /// </summary>
        public override DataSet GetSchema()
        {
            return null;
        }
        #endregion

        #endregion
    }




}
