/*
 * Writes item creation wizard dimensions and their detail rows through Dapper. Every call runs on
 * the connection and transaction carried by the caller's IMeldadexTransactionContext, so a caller
 * can group several calls and commit or roll them back together. Detail rows belong to a dimension
 * through DimID. Deleting a dimension also deletes every detail row with that DimID in the same
 * transaction. All members are explicit interface implementations, reachable only through
 * IDimentionMatrixICWCommands, and none returns a generated ID.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System;
using MELDADEX.Central.Manager.Interfaces.Extensions;

namespace MELDADEX.Central.Manager.Services.Data.ItemCreationWizard
{
	public sealed class DimentionMatrixICWCommands : IDimentionMatrixICWCommands
	{
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		public DimentionMatrixICWCommands(ISyncGuidGenerator syncGuidGenerator)
		{
			_syncGuidGenerator = syncGuidGenerator;
		}

		/// <summary>
		/// Parameter names match model property names, so Dapper can bind a whole
		/// ICW_DimensionModel directly. The update writes only Title and Type and leaves SyncGuid
		/// as it was inserted.
		/// </summary>
		string SqlInsertDimension = "Insert into MELDADEX_ICW_Dimension( Title, Type, SyncGuid) Values(@Title, @Type, @SyncGuid)";
		string SqlUpdateDimension = "update MELDADEX_ICW_Dimension Set Title = @Title, Type = @Type where ID = @ID";
		string SqlDeleteDimension = "Delete MELDADEX_ICW_Dimension where ID = @ID";


		/// <summary>
		/// The detail update overwrites every editable column by ID and never changes DimID or
		/// SyncGuid.
		/// </summary>
		string SqlInsertDimensionDetails = "Insert into MELDADEX_ICW_DimDetail( DimID, Code, Detail, Sequence, Description, SyncGuid) Values(@DimID, @Code, @Detail, @Sequence, @Description, @SyncGuid)";
		string SqlUpdateDimensionDetails = "update MELDADEX_ICW_DimDetail Set Code = @Code, Detail = @Detail , Sequence = @Sequence, Description = @Description where ID = @ID";
		/// <summary>
		/// Both ID and DimID must match, so a detail ID paired with another dimension's DimID
		/// deletes nothing. The DimID-only statement below removes every detail of a dimension.
		/// </summary>
		string SqlDeleteDimensionDetailsbyID = "Delete MELDADEX_ICW_DimDetail where ID = @ID and DimID = @DimID ";
		string SqlDeleteDimensionDetails = "Delete MELDADEX_ICW_DimDetail where DimID = @DimID ";




		async Task IDimentionMatrixICWCommands.InsertDimAsync(IMeldadexTransactionContext context, ICW_DimensionModel Dim)
		{
			try
			{
				// The whole model is the parameter object, so Dim must carry Title, Type and
				// SyncGuid. Database errors propagate to the caller, who owns the transaction.
				var ids = await context.Connection.QueryAsync<int>(SqlInsertDimension, Dim, context.Transaction);
				var id = ids.FirstOrDefault();

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		async Task IDimentionMatrixICWCommands.UpdateDimAsync(IMeldadexTransactionContext context, ICW_DimensionModel Dim)
		{
			// An ID that matches no row updates nothing and raises no error.
			await context.Connection.ExecuteAsync(SqlUpdateDimension, new { ID = Dim.ID, Title = Dim.Title, Type = Dim.Type }, context.Transaction);
		}

		async Task IDimentionMatrixICWCommands.DeleteDimAsync(IMeldadexTransactionContext context, int DID)
		{
			// Both deletes share the context's transaction, so a caller rollback after either one
			// fails restores the dimension and its details together.
			await context.Connection.ExecuteAsync(SqlDeleteDimension, new { ID = DID }, context.Transaction);

			//Delete DimensionDetails
			await context.Connection.ExecuteAsync(SqlDeleteDimensionDetails, new { DimID = DID }, context.Transaction);
		}

		async Task IDimentionMatrixICWCommands.InsertDimDetailsAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDet)
		{
			try
			{
				var ids = await context.Connection.QueryAsync<int>(SqlInsertDimensionDetails, DimDet, context.Transaction);
				var id = ids.FirstOrDefault();

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		async Task IDimentionMatrixICWCommands.UpdateDimDetailsAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDet)
		{
			// ID selects the row, and Code, Detail, Sequence and Description all take the model's
			// current values, nulls included.
			await context.Connection.ExecuteAsync(SqlUpdateDimensionDetails, DimDet, context.Transaction);
		}

		async Task IDimentionMatrixICWCommands.DeleteDimDetailsByIDAsync(IMeldadexTransactionContext context, ICW_DimDetailModel DimDet)
		{
			await context.Connection.ExecuteAsync(SqlDeleteDimensionDetailsbyID, new { ID = DimDet.ID, DimID = DimDet.DimID }, context.Transaction);
		}

	}
}
