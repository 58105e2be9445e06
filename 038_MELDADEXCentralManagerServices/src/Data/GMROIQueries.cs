/*
 * Builds and runs item-level reports against the store database for a purchasing worksheet. These
 * cover a three-month GMROI and inventory-turns summary, the latest purchase orders, ordering
 * guidance with supplier suggestions and current supplier prices, sales totals for a chosen
 * period, and the worksheet's store list. Every method except LoadSalesHistory first works out a
 * SQL fragment naming the worksheet's stores. That choice comes from the worksheet style and,
 * unless the style is Future, from the planner type stored for the worksheet. The fragment is
 * spliced into a fixed SQL template with string.Format, and item and worksheet IDs are bound as
 * parameters. Each call opens and disposes its own connection, so calls share nothing beyond the
 * template strings. The KPI and supplier scripts depend on that single connection to keep their
 * temporary tables alive from step to step.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models.Enums;

    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading.Tasks;
    using Dapper;

    /// <summary>
    /// Class GMROIQueries.
    /// Implements the <see cref="MELDADEX.Central.Manager.Interfaces.Data.IGMROIQueries" />
    /// </summary>
    /// <seealso cref="MELDADEX.Central.Manager.Interfaces.Data.IGMROIQueries" />
    public class GMROIQueries: IGMROIQueries
    {
        #region Private Members
        /// <summary>
        /// The csf
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        /// <summary>
        /// The qry sales history
        /// </summary>
        private string qrySalesHistory = "SELECT 1, {0} as [Sale Desc], ItemID as [ItemID], " +
                    "         Sum(TransactionEntry.Quantity) as  [Total Quantity Sold], " +
                    "         Sum(TransactionEntry.Price * TransactionEntry.Quantity) AS [Total Sales],  " +
                    "         Sum((TransactionEntry.Price * TransactionEntry.Quantity) - (TransactionEntry.Cost * TransactionEntry.Quantity) {4}) AS [Profit]  " +
                    "         From [Transaction] WITH (NOLOCK) inner join TransactionEntry WITH (NOLOCK) on [Transaction].TransactionNumber = TransactionEntry.TransactionNumber  and " +
                    "         [Transaction].Time Between {1} AND" +
                    "        {2} and TransactionEntry.ItemId = @ItemID " +
                    "         and Transactionentry.StoreId = [Transaction].StoreID " +
                    "         and {3}" +
                    "         and Isnull(Transactionentry.IsAddMoney,0) <> 1 " +
                    "         and Transactionentry.ItemType <> 9 " +
                    "         group  by TransactionEntry.ItemId ";

        /// <summary>
        /// The qry sql kpi data
        /// </summary>
        private string qrySqlKPIData = "If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##temp1'))\r\n" +
                                        "Begin\r\n" +
                                        "DROP TABLE ##temp1\r\n" +
                                        "End\r\n\r\n" +
                                        "GO\r\n" +
                                        "If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##temp2'))\r\n" +
                                        "Begin\r\n" +
                                        "DROP TABLE ##temp2\r\n" +
                                        "End\r\n\r\n" +
                                        "GO\r\n" +
                                        "If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##tempTable'))\r\n" +
                                        "Begin\r\n" +
                                        "DROP TABLE ##tempTable\r\n" +
                                        "End\r\n" +
                                        "GO" +
                                        " declare @StDate datetime " +
                                        " declare @EndDate datetime " +
                                        " set @stdate = @StartDate1\r\n" +
                                        " set @enddate = @EndDate1\r\n" +
                                        " select max(transdate) as TransTime,ItemId,StoreID as StoreID  into ##temp1\r\n" +
                                        " From\r\n" +
                                        " (select distinct max(DateTransferred) as transdate,ItemID,InventoryTransferLog.StoreID as StoreID from InventoryTransferLog where itemid>0\r\n" +
                                        " AND ItemID = @ItemRecID AND StoreID IN {0}\r\n" +
                                        " group by DateTransferred,ItemID,StoreID\r\n" +
                                        " having convert(varchar,max(DateTransferred),111) <= convert(varchar,@enddate,111)\r\n" +
                                        "  Union All\r\n" +
                                        " select distinct max([TransactionEntry].TransactionTime) as transdate,ItemID,Transactionentry.StoreID as StoreID\r\n" +
                                        " From TransactionEntry where itemid>0\r\n" +
                                        " AND ItemID = @ItemRecID AND StoreID in {0}\r\n" +
                                        " group by [TransactionEntry].TransactionTime,ItemID,Transactionentry.StoreID\r\n" +
                                        " having convert(varchar,max([TransactionEntry].TransactionTime),111) <= convert(varchar,@enddate,111)\r\n" +
                                        " ) a\r\n" +
                                        " group by convert(varchar,transdate,111),ItemId,StoreID" +
                                        " Select ItemID,TransTime,ComputedQuantity,Cost,StoreID into ##temp2 from" +
                                        " (select distinct ##temp1.ItemId,##temp1.Transtime,ITL.ComputedQuantity,ITL.Cost,##temp1.StoreID" +
                                        " from ##temp1,InventoryTransferLog ITL" +
                                        " Where ##temp1.ItemID = ITL.ItemID" +
                                        " and ##temp1.Transtime = ITL.DateTransferred" +
                                        " and ##temp1.StoreID = ITL.StoreID" +
                                        " Union All" +
                                        "  select distinct ##temp1.ItemId,##temp1.Transtime,ITL.ComputedQuantity,ITL.Cost,ITL.StoreID" +
                                        "  from ##temp1,Transactionentry ITL" +
                                        "  Where ##temp1.ItemID = iTL.ItemID" +
                                        "  and ##temp1.Transtime = ITL.TransactionTime" +
                                        " and ##temp1.StoreID = ITL.StoreID)  a" +
                                        " Update ##temp2 Set Cost = NewAmount" +
                                        " from ItemValueLog where" +
                                        " ##temp2.ItemID = ItemValueLog.ItemID" +
                                        " and ##temp2.StoreID = ItemValueLog.StoreID" +
                                        " and  Convert(varchar,##temp2.transtime,111) =Convert(varchar,ItemValueLog.LastUpdated,111)" +
                                        " and AmountType = 'C'" +
                                        " Select IDENTITY( int ) AS ID ,ItemID,transTime,ComputedQuantity,Cost,Null as Opening,StoreID into ##tempTable from" +
                                        " (Select ItemID,transTime,ComputedQuantity,Cost,Null as Opening,StoreID from ##temp2" +
                                        " where convert(varchar, transtime ,111) >= Convert(varchar,@stdate,111) " +
                                        " and convert(varchar, transtime ,111) <= Convert(varchar,@enddate,111) " +
                                        " Union All" +
                                        " select ##temp2.ItemID,##temp2.transTime,ComputedQuantity,Cost,0 as Opening,##temp2.StoreID from ##temp2," +
                                        " (select max(Transtime) as transTime ,ItemID,StoreID from ##temp2" +
                                        " where convert(varchar, transtime ,111) < Convert(varchar,@StDate,111) " +
                                        " group by ItemID,StoreID) a" +
                                        "  Where ##temp2.ItemID = a.ItemID" +
                                        " and ##temp2.Transtime = a.transtime" +
                                        " and ##temp2.StoreID = a.StoreID) b" +
                                        " GO" +
                                        " delete from ##tempTable  where  ID not in (Select Min(ID) from ##tempTable T where ##tempTable.ItemID = T.ItemID and  ##tempTable.TransTime = T.TransTime and ##tempTable.StoreID = T.StoreID)" +
                                        " GO" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##tempx'))" +
                                        " Begin" +
                                        " DROP TABLE ##tempx" +
                                        " End" +
                                        "" +
                                        " GO" +
                                        "" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##tempy'))" +
                                        " Begin" +
                                        " DROP TABLE ##tempy" +
                                        " End" +
                                        "" +
                                        " GO" +
                                        " declare @StDate datetime declare @EndDate datetime set @stdate = @StartDate1" +
                                        " set @enddate = @EndDate1" +
                                        " select min(transdate) as TransTime, ItemId,StoreID into ##tempx from" +
                                        "  (select min(DateTransferred) as transdate,ItemID,StoreID from InventoryTransferLog where itemid>0" +
                                        " AND ItemID = @ItemRecID AND StoreID IN {0}" +
                                        " group by DateTransferred,ItemID,StoreID" +
                                        " having convert(varchar,min(DateTransferred),111) <= convert(varchar,@enddate,111)" +
                                        " Union All" +
                                        " Select min([TransactionEntry].TransactionTime) as transdate,ItemID,StoreID from Transactionentry where itemid>0" +
                                        " AND ItemID = @ItemRecID AND StoreID In {0}" +
                                        " group by [TransactionEntry].TransactionTime,ItemID,StoreID" +
                                        " Having convert(varchar,min([TransactionEntry].TransactionTime),111) <= convert(varchar,@enddate,111)" +
                                        " ) a" +
                                        " group by  convert(varchar,transdate,111),ItemId,StoreID" +
                                        "  select ##tempx.ItemId,##tempx.Transtime,ITL.ComputedQuantity,ITL.Cost,ITL.StoreID" +
                                        " Into ##tempy" +
                                        " from ##tempx,InventoryTransferLog ITL" +
                                        " Where ##tempx.ItemID = ITL.ItemID" +
                                        " and ##tempx.Transtime = ITL.DateTransferred" +
                                        " and ##tempx.StoreID = ITL.StoreID" +
                                        " Union All" +
                                        " select ##tempx.ItemId,##tempx.Transtime,ITL.ComputedQuantity,ITL.Cost,ITL.StoreID" +
                                        " from ##tempx,Transactionentry ITL" +
                                        " Where ##tempx.ItemID = iTL.ItemID" +
                                        " and ##tempx.Transtime = ITL.TransactionTime" +
                                        " and ##tempx.StoreID = ITL.StoreID" +
                                        " Update ##tempTable set ##tempTable.Opening = ##tempy.computedquantity" +
                                        " from ##tempy where ##tempTable.ItemID = ##tempy.ItemID and ##tempTable.StoreID = ##tempy.StoreID" +
                                        " and convert(varchar(10), ##tempTable.TransTime,111) =" +
                                        " convert(varchar(10), ##tempy.TransTime,111)" +
                                        " GO" +
                                        "" +
                                        "  Alter Table  ##tempTable " +
                                        " add Flag char not NUll default ''" +
                                        " GO" +
                                        " insert into  ##tempTable(ItemID,TransTime,ComputedQuantity,Cost,Opening ,Flag,StoreID)" +
                                        " select  distinct ItemID,@StartDate1,0,0,Null,'I',StoreID  from ##tempTable" +
                                        " where ItemID not in" +
                                        " (select ItemID from ##tempTable" +
                                        " where convert(varchar(10),transtime,111) = @StartDate1" +
                                        "  group by ItemID)" +
                                        "  Update ##tempTable set ComputedQuantity=t.ComputedQuantity," +
                                        " Opening =" +
                                        " Case when convert(varchar(10), ##tempTable.transtime ,111) < @StartDate1 Then t.Opening" +
                                        " When convert(varchar(10), ##tempTable.transtime ,111) = @StartDate1 Then t.ComputedQuantity" +
                                        "      End,Cost = t.Cost" +
                                        "      From" +
                                        "  (select ItemId,Max(transtime) as transtime,ComputedQuantity,Opening,Cost From ##tempTable" +
                                        " group by ItemID,ComputedQuantity,Opening,Cost" +
                                        " having convert(varchar(10),Max(transtime),111) < @StartDate1 ) t" +
                                        "  where ##tempTable.ItemID = t.ItemId and ##tempTable.Flag = 'I'" +
                                        " and convert(varchar(10), ##tempTable.transtime ,111) = @StartDate1" +
                                        "  Update ##tempTable set Opening =" +
                                        " Case When convert(varchar(10), ##tempTable.transtime ,111) <= @StartDate1  Then  t.ComputedQuantity" +
                                        "      End" +
                                        "  From" +
                                        " (select ItemId,Max(transtime) as transtime,ComputedQuantity,Opening From ##tempTable" +
                                        " group by ItemID,ComputedQuantity,Opening" +
                                        " having convert(varchar(10),Max(transtime),111) < @StartDate1 ) t" +
                                        " where ##tempTable.ItemID = t.ItemId and ##tempTable.Flag <> 'I'" +
                                        "  and convert(varchar(10), ##tempTable.transtime ,111) = @StartDate1  insert into  ##tempTable(ItemID,TransTime,ComputedQuantity,Cost,Opening,StoreID ) " +
                                        " select ItemID,@EndDate1 ,ComputedQuantity,Cost,Opening,StoreID from" +
                                        " ##tempTable" +
                                        " where TransTime in" +
                                        " (select max(transtime) as transtime From ##tempTable T where t.ItemId = ##tempTable.ItemID AND t.StoreId = ##tempTable.StoreID " +
                                        " group by ItemID)" +
                                        " and convert(varchar(10),transtime , 111) <> @EndDate1" +
                                        " delete from ##tempTable where Convert(varchar(10),Transtime,111) < @StartDate1" +
                                        "" +
                                        " GO" +
                                        " Update ##tempTable Set Cost = NewAmount" +
                                        " from ItemValueLog where" +
                                        " ##tempTable.ItemID = ItemValueLog.ItemID" +
                                        " and  Convert(varchar,##tempTable.transtime,111) = Convert(varchar,ItemValueLog.LastUpdated,111) and ##tempTable.StoreID = ItemValueLog.StoreID" +
                                        " and AmountType = 'C'" +
                                        "" +
                                        " GO" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##TempEachDate'))" +
                                        " Begin" +
                                        " DROP TABLE ##TempEachDate" +
                                        " End" +
                                        "" +
                                        " GO" +
                                        " select ItemID,StoreId,ComputedQuantity,convert(float,0) as Cost,convert(float,0) as Opening,convert(float,0) as closing,0 As DateRange, 0 as Itemtype into ##TempEachDate from ##tempTable where 1=2" +
                                        " GO" +
                                        " create index IX_1 on ##tempTable (ItemID,StoreID)" +
                                        " GO" +
                                        " declare @itemid as int" +
                                        " declare @itemtype as int" +
                                        " declare @Datecreated as datetime declare @daterange as int" +
                                        " declare @Storeid as int" +
                                        " declare Cursor_ItemID cursor for select distinct ItemID,StoreID, Item.itemtype as Itemtype from ##tempTable inner join Item ON ##tempTable.ItemID = Item.ID order by ItemId" +
                                        " open Cursor_ItemID" +
                                        " fetch next from Cursor_ItemID into @itemid,@StoreID,@ItemType" +
                                        "  while @@fetch_status = 0" +
                                        " begin" +
                                        " DECLARE @itemid1 as int" +
                                        " DECLARE @id as int" +
                                        " declare @Quantity as float" +
                                        " declare @Cost as float" +
                                        " declare @PrevQuantity as float" +
                                        " declare @PrevCost as float" +
                                        " declare @Opening as float" +
                                        " declare @OpeningQuantity as float" +
                                        " declare @ClosingQuantity as float" +
                                        " declare @FinalQuantity as float" +
                                        " declare @FinalCost as float" +
                                        " declare @Transtime as datetime" +
                                        " declare @PrevDate as datetime" +
                                        " declare @Firstdate as int" +
                                        " declare @Flag as char" +
                                        " set @FirstDate = 1" +
                                        " set @FinalQuantity = 0" +
                                        " set @FinalCost = 0" +
                                        " set @daterange = (datediff(day,@StartDate1,@EndDate1)) " +
                                        " declare Cursor_ID cursor for" +
                                        "  select Id,ItemID,Convert(varchar(10),TransTime ,111) as TransTime,ComputedQuantity,Cost,Opening,Flag, StoreID from ##tempTable where ItemID = @itemID and StoreID = @StoreID group by ItemID,Convert(varchar(10),TransTime ,111) ,ComputedQuantity,Cost ,id,Opening,Flag,StoreID order by Convert(varchar(10),TransTime ,111) " +
                                        " declare @Storeid1 as int" +
                                        "  open Cursor_ID" +
                                        "  fetch next from Cursor_ID into @ID,@itemid1,@Transtime,@Quantity,@Cost,@Opening,@Flag,@StoreID1" +
                                        "  while @@fetch_status = 0" +
                                        "  begin" +
                                        "  if @firstdate=1" +
                                        "  begin" +
                                        " set @OpeningQuantity = @Opening" +
                                        "  set @PrevDate = @Transtime" +
                                        "  set @PrevQuantity = @Quantity" +
                                        "  set @PrevCost=@Cost" +
                                        " End" +
                                        "  if datediff(day,@Prevdate,@Transtime) > 0" +
                                        " begin " +
                                        " set @FinalQuantity = @FinalQuantity + datediff(day,@Prevdate,@Transtime) * isnull(@PrevQuantity,0) " +
                                        " set @FinalCost  = @FinalCost + datediff(day,@Prevdate,@Transtime)* isnull(@PrevQuantity*@PrevCost ,0) " +
                                        "End" +
                                        " Else" +
                                        " begin" +
                                        "  if @firstdate = 0" +
                                        " begin" +
                                        "  set @FinalQuantity = @FinalQuantity + isnull(@Quantity,0) " +
                                        " set @FinalCost  = @FinalCost + isnull(@Quantity*@Cost ,0) " +
                                        " End" +
                                        " End" +
                                        " set @PrevDate = @Transtime " +
                                        "  if @Flag <> 'L'" +
                                        " begin" +
                                        "  set @PrevQuantity = @Quantity" +
                                        " End" +
                                        "  set @PrevCost=@Cost" +
                                        " set @firstdate=0" +
                                        "  fetch next from Cursor_ID into @ID,@itemid1,@Transtime,@Quantity,@Cost,@Opening,@Flag,@StoreID1" +
                                        " End" +
                                        " Close Cursor_ID" +
                                        " Deallocate Cursor_ID" +
                                        "  set @ClosingQuantity = @Quantity" +
                                        " set @FinalQuantity = @FinalQuantity + isnull(@Quantity,0) " +
                                        " set @FinalCost  = @FinalCost + isnull(@Quantity*@Cost ,0) " +
                                        " select @datecreated = datecreated from Item where ID = @ItemID" +
                                        " if Convert(varchar(10),@Datecreated,111) between @StartDate1 and @EndDate1" +
                                        " begin" +
                                        "  set  @daterange = (datediff(day,@Datecreated,@EndDate1)) " +
                                        " End" +
                                        " Else" +
                                        " BEGIN" +
                                        " if Convert(varchar(10),@Datecreated,111) > @EndDate1" +
                                        " begin" +
                                        " set  @daterange = 1" +
                                        " End" +
                                        " End" +
                                        "\r\nif(@daterange<=0)" +
                                        "  set  @daterange = 1" +
                                        " Insert into ##TempEachDate(ItemID,StoreID,ComputedQuantity,Cost,Opening,Closing,DateRange,ItemType)" +
                                        "  values(@itemid1,@StoreID1,@FinalQuantity,@FinalCost,@OpeningQuantity,@ClosingQuantity,@daterange , @ItemType) " +
                                        "  fetch next from Cursor_ItemID into @itemid, @StoreID,@ItemType" +
                                        " End" +
                                        " Close Cursor_ItemID" +
                                        " Deallocate Cursor_ItemID" +
                                        "" +
                                        " GO" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##TransTemp'))" +
                                        " Begin" +
                                        " DROP TABLE ##TransTemp" +
                                        " End" +
                                        "" +
                                        " GO" +
                                        " select ItemID as ItemID,Sum(QtySold) as QtySold ,Sum(COGS) as COGS," +
                                        " Sum([Net Sales]) as [NET SALES],Sum(GM) as GM,Sum([GM%]) as 'GM%',MAX(convert(varchar(10),TransTime,111)) as TransTime" +
                                        " into ##TransTemp from" +
                                        " (select  TransactionEntry.ItemID, Sum(TransactionEntry.Quantity) AS QtySold," +
                                        " Sum(TransactionEntry.Quantity * TransactionEntry.Cost) as COGS," +
                                        " Sum((TransactionEntry.Quantity * TransactionEntry.Price) {1} ) as [NET SALES]," +
                                        " Sum((TransactionEntry.Price * TransactionEntry.Quantity) - (TransactionEntry.Cost * TransactionEntry.Quantity) {1}) AS GM," +
                                        " CASE WHEN TransactionEntry.Price <> 0 THEN CASE WHEN TransactionEntry.Quantity > 0" +
                                        " THEN Sum((TransactionEntry.Price - TransactionEntry.Cost) / Case when TransactionEntry.Price > '0' Then TransactionEntry.Price Else 1 End) ELSE" +
                                        " CASE WHEN TransactionEntry.Quantity < 0" +
                                        " THEN Sum((TransactionEntry.Price - TransactionEntry.Cost) / Case when TransactionEntry.Price > '0' Then (TransactionEntry.Price*-1) Else 1 End) ELSE 0 END END ELSE 0 END" +
                                        " AS 'GM%', Max([TransactionEntry].TransactionTime) as TransTime  " +
                                        "from" +
                                        " TransactionEntry" +
                                        "  Where" +
                                        " Convert(Varchar(10),[TransactionEntry].TransactionTime,111) between @StartDate1 and @EndDate1" +
                                        " AND ItemID = @ItemRecID AND StoreID IN {0}" +
                                        " group by ItemID,TransactionEntry.Quantity , TransactionEntry.Cost," +
                                        " TransactionEntry.Price" +
                                        ") A " +
                                        " group by ItemID " +
                                        "GO" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##ListGMROI'))" +
                                        " Begin" +
                                        " DROP TABLE ##ListGMROI" +
                                        " End" +
                                        "" +
                                        " GO" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##TempEachDate1'))" +
                                        " Begin" +
                                        " DROP TABLE ##TempEachDate1" +
                                        " End" +
                                        "" +
                                        " Select ItemID,ComputedQuantity,Cost,Opening,Closing,DateRange into ##TempEachDate1 from(" +
                                        " select ItemID,Sum(ComputedQuantity) as ComputedQuantity,Sum(Cost) as Cost,Sum(Opening) as Opening," +
                                        " Sum(Closing) as Closing,DateRange from ##TempEachDate group by ItemID, DateRange)a" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##TempEachDate'))" +
                                        " Begin" +
                                        " DROP TABLE ##TempEachDate" +
                                        " End" +
                                        " Select * into ##TempEachDate from ##TempEachDate1" +
                                        "" +
                                        " If EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'tempdb..##TransTemp1'))" +
                                        " Begin" +
                                        " DROP TABLE ##TransTemp1" +
                                        " End" +
                                        "" +
                                        " Select ItemID,QtySold,COGS,[NET SALES],GM, [GM%],TransTime into ##TransTemp1 from" +
                                        " (select ItemID as ItemID, Sum(QtySold) as QtySold,Sum(COGS) as COGS,Sum([Net Sales]) as [NET SALES],Sum(GM) as GM," +
                                        " Sum([GM%]) as [GM%], TransTime as TransTime from ##TransTemp" +
                                        " group by ItemID,TransTime)b" +
                                        "" +
                                        " GO" +
                                        "  Select * into ##ListGMROI from (" +
                                        " SELECT ItemLookupCode, Item.Description, Item.SubDescription1," +
                                        " Item.SubDescription2, Item.SubDescription3, Supplier.SupplierName,Supplier.ID as SuppID, Department.Name as Department,Department.ID as DeptID," +
                                        " Category.Name as Category, Category.ID as CatID,Item.BinLocation, Item.Inactive,Item.ID as ItemID," +
                                        " IsNull((Select ##TempEachDate.Opening From ##TempEachDate where ##TempEachDate.ItemID = Item.ID),0) as OpeningInventory, " +
                                        " IsNull((select ##TempEachDate.Closing From ##TempEachDate where ##TempEachDate.ItemID = Item.ID),0) as ClosingInventory," +
                                        " IsNull((select Sum(QuantityReceivedToDate) From PurchaseOrder ,PurchaseOrderEntry" +
                                        " Where PurchaseOrder.AutoID = PurchaseOrderEntry.PurchaseOrderID and PurchaseOrder.StoreID = PurchaseOrderEntry.StoreID" +
                                        " and PurchaseOrderEntry.ItemID = Item.ID" +
                                        " and PurchaseOrder.Status <> 0" +
                                        " and Convert(varchar(10),PurchaseOrderEntry.LastReceivedDate,111) between @StartDate1 and @EndDate1),0) as QuantityReceivedToDate,  IsNull(##TransTemp.QtySold,0) as [QtySold]," +
                                        " IsNull(##TransTemp.[NET SALES],0) AS [NET SALES],IsNull(##TransTemp.COGS,0) AS [COGS],IsNull(##TransTemp.GM,0) AS [GM]," +
                                        " IsNull(##TransTemp.[GM%],0) AS [GM%]," +
                                        " IsNull((Select isnull(##TempEachDate.Cost,0)" +
                                        " from ##TempEachDate where ##TempEachDate.ItemID = Item.ID" +
                                        " ),0)as AvgInventoryByCost," +
                                        " IsNull((Select isnull(##TempEachDate.ComputedQuantity,0 )" +
                                        "  from ##TempEachDate where ##TempEachDate.ItemID = Item.ID) ,0)As AvgInventoryByQty," +
                                        " Isnull((Select DateRange from ##TempEachDate where ##TempEachDate.ItemID = Item.ID),93) As DateRange," +
                                        " CASE WHEN (Select isnull(##TempEachDate.ComputedQuantity,0) from ##TempEachDate where ##TempEachDate.ItemID = Item.ID ) <> 0 Then" +
                                        " Isnull(##TransTemp.QtySold /(Select isnull(##TempEachDate.ComputedQuantity,0) from ##TempEachDate where ##TempEachDate.ItemID = Item.ID ),0)" +
                                        " Else 0 END  As InventoryTurnsByQty, CASE WHEN (Select isnull(##TempEachDate.Cost,0) from ##TempEachDate where ##TempEachDate.ItemID = Item.ID ) <> 0 Then" +
                                        " Isnull(##TransTemp.COGS /(Select isnull(##TempEachDate.Cost,0) from ##TempEachDate where ##TempEachDate.ItemID = Item.ID ),0)" +
                                        " Else 0 END  As InventoryTurnsByCost, IsNULL(##TransTemp.TransTime ,@StartDate1) as [Time]  " +
                                        " From Item Left join ##TransTemp on Item.Id = ##TransTemp.ItemID " +
                                        " LEFT JOIN Supplier ON Item.SupplierID = Supplier.ID" +
                                        " LEFT JOIN Department ON Item.DepartmentID = Department.ID LEFT JOIN Category ON Item.CategoryID = Category.ID where Item.ItemType <> '9' AND Item.ID = @ItemRecID" +
                                        " ) z " +
                                        "  Alter table ##ListGMROI add TimeValue datetime" +
                                        "  Update ##ListGMROI set TimeValue = Convert(datetime,Time,111)" +
                                        " GO" +
                                        "  SELECT ##ListGMROI.[GM]," +
                                        "CASE WHEN ##ListGMROI.[NET SALES] <> 0 THEN (##ListGMROI.[NET SALES]-##ListGMROI.[COGS])/(##ListGMROI.[NET SALES]) ELSE 0 END * 100 AS [GM%]," +
                                        "case when (AvgInventoryByCost <> 0) then (##ListGMROI.COGS/(##ListGMROI.AvgInventoryByCost/##ListGMROI.DateRange)) else 0 end AS InventoryTurnsByCost," +
                                        "case when ##ListGMROI.AvgInventoryByQty <> 0 Then (##ListGMROI.QtySold)/(##ListGMROI.AvgInventoryByQty/##ListGMROI.DateRange) else 0 end AS InventoryTurnsByQty," +
                                        "case when (##ListGMROI.AvgInventoryByCost <> 0) then (##ListGMROI.[GM]/(##ListGMROI.AvgInventoryByCost/##ListGMROI.DateRange)) else 0 end AS GMROI," +
                                        "case when (##ListGMROI.AvgInventoryByCost <> 0 and ##ListGMROI.[GM] > 0 ) then " +
                                        "((##ListGMROI.[NET SALES] - ##ListGMROI.COGS)/(##ListGMROI.AvgInventoryByCost/##ListGMROI.DateRange)) else 0 end* 100 AS [GMROI%]    FROM  ##ListGMROI";

        /// <summary>
        /// The qry order history
        /// </summary>
        private string qryOrderHistory = "select  top 3 a.POType,a.id,a.PONUmber as [PO Number],a.SupplierName as [Supplier Name],a.OnOrder as [On Order],a.QuantityReceived as [Qty. Received],a.LastOrdered as [Last Ordered],a.Price as [Cost],a.LastReceivedDate as [Last Received Date],a.SupplierID from\r\n" +
                                                                                "         (select  PurchaseOrder.PoType, purchaseorder.id, PurchaseOrder.PONUmber,Supplier.SupplierName, ISNULL(Sum(Purchaseorderentry.QuantityOrdered),0) as [OnOrder],\r\n" +
                                                                                "         ISNULL(Sum(Purchaseorderentry.QuantityReceivedToDate),0) as QuantityReceived,\r\n" +
                                                                                "         PurchaseOrder.DatePlaced as LastOrdered,\r\n" +
                                                                                "         purchaseorderentry.Price , purchaseorderentry.lastreceivedDate, PurchaseOrder.SupplierID,Purchaseorder.DateCreated\r\n" +
                                                                                "         From PurchaseOrder WITH (NOLOCK)\r\n" +
                                                                                "         left join  supplier WITH (NOLOCK) on Supplier.id = PurchaseOrder.SupplierID\r\n" +
                                                                                "         inner join purchaseorderentry WITH (NOLOCK) on purchaseorder.id=purchaseorderentry.purchaseorderid AND purchaseorder.storeid = purchaseorderentry.storeid\r\n" +
                                                                                "         Where (PurchaseOrder.POType = 0 Or PurchaseOrder.POType = 1) And purchaseorderentry.ItemID = @ItemID AND {0}\r\n" +
                                                                                "         group by Supplier.SupplierName,itemID ,supplierid,PurchaseOrder.PONUmber,purchaseorderentry.lastreceivedDate,\r\n" +
                                                                                "         purchaseorder.status,\r\n" +
                                                                                "         PurchaseOrder.DatePlaced , purchaseorderentry.Price, PurchaseOrder.DateCreated, PurchaseOrder.id, PurchaseOrder.POType\r\n" +
                                                                                "         Union\r\n" +
                                                                                "         select  PurchaseOrder.PoType ,purchaseorder.id,PurchaseOrder.PONUmber,Store.Name, ISNULL(Sum(Purchaseorderentry.QuantityOrdered),0) as [OnOrder],\r\n" +
                                                                                "         ISNULL(Sum(Purchaseorderentry.QuantityReceivedToDate),0) as QuantityReceived,\r\n" +
                                                                                "         PurchaseOrder.DatePlaced as LastOrdered,\r\n" +
                                                                                "         purchaseorderentry.Price , purchaseorderentry.lastreceivedDate, PurchaseOrder.SupplierID,Purchaseorder.DateCreated\r\n" +
                                                                                "         From PurchaseOrder WITH (NOLOCK)\r\n" +
                                                                                "         left join  Store WITH (NOLOCK) on Store.id = PurchaseOrder.OtherStoreID\r\n" +
                                                                                "         inner join purchaseorderentry WITH (NOLOCK) on purchaseorder.id=purchaseorderentry.purchaseorderid AND purchaseorder.storeid = purchaseorderentry.storeid\r\n" +
                                                                                "         Where (PurchaseOrder.POType = 2 Or PurchaseOrder.POType = 4 Or PurchaseOrder.POType = 11) And purchaseorderentry.ItemID = @ItemID AND {0}\r\n" +
                                                                                "         group by Store.Name,itemID ,supplierid,PurchaseOrder.PONUmber,purchaseorderentry.lastreceivedDate,\r\n" +
                                                                                "         purchaseorder.status,\r\n" +
                                                                                "         PurchaseOrder.DatePlaced,purchaseorderentry.Price,PurchaseOrder.DateCreated,purchaseorder.id ,PurchaseOrder.PoType) a\r\n" +
                                                                                "         order by a.DateCreated desc";

        /// <summary>
        /// The qry item suppliers
        /// </summary>
        private string qryItemSuppliers = "IF OBJECT_ID('tempdb..##TempOrder1') IS NOT NULL\r\n" +
                                            "        drop table ##TempOrder1\r\n" +
                                            "        IF OBJECT_ID('tempdb..##TempQuantity') IS NOT NULL\r\n" +
                                            "        drop table ##TempQuantity\r\n" +
                                            "        IF OBJECT_ID('tempdb..#TempSupplierIDs') IS NOT NULL\r\n" +
                                            "        drop table #TempSupplierIDs\r\n" +
                                            "\r\n" +
                                            "        IF OBJECT_ID('tempdb..#TempStoreIDs') IS NOT NULL\r\n" +
                                            "        drop table #TempStoreIDs\r\n" +
                                            "\r\n" +
                                            "        create table #TempStoreIDs([ID] int null)\r\n" +
                                            "\r\n" +
                                            "        create table #TempSupplierIDs([ID] int null)\r\n" +
                                            "        INSERT INTO #TempSupplierIDs(ID) VALUES(@SupplierID) \r\n" +
                                            "\t\tINSERT INTO #TempStoreIDs(ID) {0}" +
                                            "\t\tSELECT * FROM #TempSupplierIDs" +
                                            "        SELECT TOP 0 * FROM #TempSupplierIDs\r\n" +
                                            "         SELECT 0 AS WorksheetID,\r\n" +
                                            "   #TempStoreIDs.ID AS StoreID,\r\n" +
                                            "   @ItemID As ItemId,\r\n" +
                                            "   SupplierList.SupplierID As SupplierId,\r\n" +
                                            "   SupplierList.ID AS SupplierListID,\r\n" +
                                            "   0 As QuantityOrdered\r\n" +
                                            "   INTO ##TempOrder1\r\n" +
                                            "   FROM #TempSupplierIDs\r\n" +
                                            "   LEFT OUTER JOIN SupplierList ON SupplierList.SupplierID = #TempSupplierIDs.ID AND SUPPLIERLIST.ItemID=@ItemID\r\n" +
                                            "   INNER JOIN #TempStoreIDs ON 1 = 1;   \r\n" +
                                            "        DROP TABLE #TempSupplierIDs;\r\n" +
                                            "        SELECT ItemID,PurchaseOrderEntry.StoreID,SUM(CASE PoType\r\n" +
                                            "          WHEN 0 THEN QuantityOrdered - QuantityReceivedToDate\r\n" +
                                            "          WHEN 1 THEN QuantityOrdered - QuantityReceivedToDate\r\n" +
                                            "          WHEN 2 THEN QuantityOrdered - QuantityReceivedToDate\r\n" +
                                            "          WHEN 3 THEN -QuantityOrdered + QuantityReceivedToDate\r\n" +
                                            "          WHEN 4 THEN QuantityOrdered - QuantityReceivedToDate\r\n" +
                                            "          WHEN 5 THEN -QuantityOrdered + QuantityReceivedToDate\r\n" +
                                            "        END) As OnOrder\r\n" +
                                            "        INTO ##TempQuantity\r\n" +
                                            "        FROM PurchaseOrderEntry WITH (NOLOCK)\r\n" +
                                            "        INNER JOIN PurchaseOrder WITH (NOLOCK) ON PurchaseOrder.AutoID = PurchaseOrderEntry.PurchaseOrderID\r\n" +
                                            "         and PurchaseOrderEntry.ItemId = @ItemID\r\n" +
                                            "        WHERE (PurchaseOrder.Status <> 2) AND (QuantityReceivedToDate < QuantityOrdered) AND (InventoryLocation <> 1)GROUP BY ItemID,PurchaseOrderEntry.StoreID;\r\n" +
                                            "\t\tIF NOT EXISTS(SELECT * FROM ##TempQuantity)\r\n" +
                                            "\t\tBEGIN\tINSERT INTO ##TempQuantity (ItemID,StoreID) SELECT @ItemID AS ItemID,ID FROM #TempStoreIDs; END\r\n" +
                                            "\r\n" +
                                            "        UPDATE ##TempOrder1 SET QuantityOrdered =\r\n" +
                                            "            CASE WHEN ItemDynamic.Quantity - ItemDynamic.QuantityCommitted <= ISNUll(@ReorderPoint, ItemDynamic.ReorderPoint) THEN\r\n" +
                                            "            ISNULL( ISNull(@RestockLevel, ItemDynamic.RestockLevel) - (ItemDynamic.Quantity - ItemDynamic.QuantityCommitted + ISNULL(##TempQuantity.OnOrder, 0)), 0)\r\n" +
                                            "          ELSE 0\r\n" +
                                            "        END\r\n" +
                                            "        FROM [ItemDynamic] WITH (NOLOCK)\r\n" +
                                            "        INNER JOIN ##TempOrder1 ON ##TempOrder1.ItemID = ItemDynamic.ItemID\r\n" +
                                            "        AND ##TempOrder1.StoreID = ItemDynamic.StoreID\r\n" +
                                            "        LEFT OUTER JOIN ##TempQuantity ON ##TempQuantity.ItemID = ItemDynamic.ItemID\r\n" +
                                            "        AND ##TempQuantity.StoreID = ItemDynamic.StoreID;\r\n\r\n" +
                                            "UPDATE ##TempOrder1\r\n" +
                                            "   SET QuantityOrdered = CASE WHEN QuantityOrdered < SupplierList.MinimumOrder THEN SupplierList.MinimumOrder ELSE QuantityOrdered END\r\n" +
                                            "   FROM SupplierList\r\n" +
                                            "   INNER JOIN ##TempOrder1 ON SupplierList.ID = ##TempOrder1.SupplierListID\r\n" +
                                            "   AND SupplierList.MinimumOrder <> 0;\r\n" +
                                            "UPDATE ##TempOrder1\r\n" +
                                            "   SET QuantityOrdered = ((QuantityOrdered + MasterPackQuantity - 1) / MasterPackQuantity) * MasterPackQuantity\r\n" +
                                            "   FROM SupplierList\r\n" +
                                            "   INNER JOIN ##TempOrder1 ON SupplierList.ID = ##TempOrder1.SupplierListID\r\n" +
                                            "   AND SupplierList.MasterPackQuantity <> 0;\r\n" +
                                            "    Select Distinct Supplier.ID,Supplier.CurrencyID,ISNULL(Currency.LocaleID,0) AS [LocaleID],SupplierList.MinimumOrder,SupplierList.MasterPackQuantity,##TempOrder1.QuantityOrdered As SuggestedQuantity, \r\n" +
                                            "    SupplierName, supplierlist.cost\r\n" +
                                            "    FROM  ##TempOrder1 \r\n" +
                                            "    LEFT OUTER JOIN SupplierList WITH (NOLOCK) on SupplierList.itemID = @ItemId \r\n" +
                                            "    LEFT OUTER JOIN Supplier WITH (NOLOCK) on Supplier.ID = supplierlist.Supplierid \r\n" +
                                            "    LEFT OUTER JOIN [Currency] WITH (NOLOCK) ON [Supplier].[CurrencyID]=[Currency].[ID] \r\n" +
                                            "    WHERE  ##TempOrder1.ItemID=@ItemID order by SupplierList.cost asc ";

        /// <summary>
        /// The qry item prices
        /// </summary>
        private string qryItemPrices = "SELECT DISTINCT POC_ItemPrice.ItemID, POC_ItemPrice.SupplierID, POC_ItemPrice.StartingDate, POC_ItemPrice.EndingDate, \r\n" +
                            "        POC_ItemPrice.UnitCost, Supplier.Code AS SupplierCode, Supplier.SupplierName, ISNULL(Currency.LocaleID,0) AS [LocaleID]\r\n" +
                            "        FROM            POC_ItemPrice INNER JOIN\r\n" +
                            "                             (SELECT        StartingDate, EndingDate, ID\r\n" +
                            "                               FROM            POC_ItemPrice AS POC_ItemPrice_1\r\n" +
                            "                               GROUP BY StartingDate, EndingDate, ID\r\n" +
                            "                               HAVING         (CONVERT(DATE, ISNULL(StartingDate, '1753-01-01')) <= CONVERT(DATE, GETDATE(), 102)) AND (CONVERT(DATE, GETDATE(), 102) <= CONVERT(DATE, ISNULL(EndingDate, '9999-12-31')))) AS POC_IP ON \r\n" +
                            "                         POC_ItemPrice.ID = POC_IP.ID \r\n" +
                            "                         INNER JOIN Supplier ON POC_ItemPrice.SupplierID = Supplier.ID\r\n" +
                            "                         LEFT OUTER JOIN Currency WITH (NOLOCK) ON Supplier.CurrencyID=Currency.ID \r\n" +
                            "        WHERE        (POC_ItemPrice.ItemID = @ItemID)";
        #endregion

        #region Ordering Guidance Queries
        #region OG_FIELDS
        /// <summary>
        /// The og fields1
        /// </summary>
        string OG_FIELDS1 = "";
        /// <summary>
        /// The og fields2
        /// </summary>
        string OG_FIELDS2 = "Select a.ILC,a.Description, Sum(a.Available) as Available, Sum(a.Committed) as Committed,\r\n" +
            "        a.OnOrder as OnOrder,Sum(a.RestockLevel) AS[RestockLevel],Sum(a.ReorderPoint) AS[ReorderPoint], a.Cost AS [Cost], MAX(a.LastCost) AS [LastCost], a.Price AS [Price] From(" ;
        #endregion

        #region OG_GROUPBY
        /// <summary>
        /// The og group by1
        /// </summary>
        string OG_GROUPBY1 = "";
        /// <summary>
        /// The og group by2
        /// </summary>
        string OG_GROUPBY2 = ")a GROUP by a.ILC,a.description,a.Cost,a.Price,a.OnOrder";
        #endregion

        #region ORDERING_GUIDANCE
        /// <summary>
        /// The qry ordering guidance
        /// </summary>
        private string qryOrderingGuidance = "%FIELDS% SELECT Item.ItemLookupCode as [ILC], Item.Description as [Description],\r\n " +
            "        isnull(ItemDynamic.Quantity - ItemDynamic.QuantityCommitted, 0) as [Available],\r\n" +
            "        isnull(ItemDynamic.QuantityCommitted, 0) as [Committed],\r\n" +
            "        isnull((SELECT SUM(QuantityOrdered - QuantityReceivedToDate)\r\n" +
            "        FROM PurchaseOrderEntry INNER JOIN PurchaseOrder ON PurchaseOrderEntry.PurchaseOrderID = PurchaseOrder.ID\r\n" +
            "        AND PurchaseOrderEntry.StoreID = PurchaseOrder.StoreID\r\n" +
            "        Left join ItemDynamic on PurchaseOrderEntry.ItemID = ItemDynamic.ItemID and PurchaseOrderEntry.StoreId = ItemDynamic.StoreId\r\n" +
            "        Where PurchaseOrder.Status<> 2 And(PurchaseOrder.POType<> 3 And PurchaseOrder.POType<> 5) And ItemDynamic.ItemID = @ItemID " +
            "         AND PurchaseOrderEntry.StoreID IN {0}\r\n" +
            "        ),0) As[OnOrder],\r\n" +
            "        Isnull(ItemDynamic.RestockLevel, 0) as [RestockLevel], Isnull(ItemDynamic.ReorderPoint, 0) as [ReorderPoint],\r\n" +
            "        ItemDynamic.SnapShotCost as Cost, ItemDynamic.SnapShotLastCost as LastCost, ItemDynamic.SnapShotPrice as Price\r\n" +
            "        From ItemDynamic WITH (NOLOCK)\r\n" +
            "        inner join Item WITH (NOLOCK) on Item.ID = ItemDynamic.ItemID\r\n" +
            "        Where ItemID =@ItemID And ItemDynamic.StoreID IN {0} %GROUPBY%";
        #endregion
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="GMROIQueries" /> class.
        /// </summary>
        /// <param name="csf">The CSF.</param>
        public GMROIQueries(IConnectionStringFactory csf)
        {
            // Only the factory is kept. Each method asks it for a connection string and opens a
            // fresh connection, so no connection or result carries over from one call to the next.
            _csf = csf;
        }

        /// <summary>
        /// Loads the kpi data asynchronous.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="taxSystem">The tax system.</param>
        /// <param name="worksheetStyle">The worksheet style.</param>
        /// <returns>Task&lt;DataSet&gt;.</returns>
        async Task<DataSet> IGMROIQueries.LoadKPIDataAsync(int itemID, int worksheetID, TaxSystem taxSystem, WorksheetStyle worksheetStyle)
        {
            // Holds the parenthesised store subquery that fills every {0} slot of the KPI script.
            // It is SQL text, not a list of IDs.
            string _storeIds = string.Empty;

            // One connection serves the planner lookup, every batch of the script and the final
            // fill. The temporary tables built by early batches belong to this session only and
            // disappear when the using block disposes it.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Opened explicitly because the batch commands below call ExecuteNonQuery, which
                // needs an open connection. The adapter at the end finds it open and leaves it
                // that way for the using block to close.
                await sql.OpenAsync();
                // Future worksheets take only their stores whose Originator is 0, and they skip
                // the planner lookup entirely.
                if (worksheetStyle == WorksheetStyle.Future)
                {
                    // The subquery refers to @WorksheetID, which each batch command binds further
                    // down.
                    _storeIds = "(SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID AND Originator = 0 )";
                }
                else
                {
                    // ISNULL turns a null PlannerType into 'I'. If the worksheet has no row in
                    // Worksheet_POLaterDisburse at all, ExecuteScalarAsync yields null instead;
                    // the switch then matches no case and the default set below stands.
                    string plannerType = await sql.ExecuteScalarAsync<string>(
                    "SELECT ISNULL([PlannerType],'I') FROM [Worksheet_POLaterDisburse] WHERE [WorksheetID]=@WorksheetID",
                    new { WorksheetID = worksheetID });

                    // Default for 'I', for null and for any other planner code: every store
                    // attached to the worksheet in WorksheetStore.
                    _storeIds = "(SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID)";

                    // Only the exact codes "M" and "L" change the store set. The string comparison
                    // is ordinal, so a lowercase code falls through to the default.
                    switch (plannerType)
                    {
                        case "M":
                            // 'M' gathers the distinct stores of every worksheet whose
                            // purchase-order header shares this worksheet's MasterPOID, so all
                            // worksheets under one master order are reported together.
                            _storeIds = "(SELECT DISTINCT(StoreID) AS StoreID FROM Worksheetstore\r\n" +
                                         "                         WHERE Worksheetstore.Worksheetid IN (SELECT WorksheetID FROM worksheetheader_PurchaseOrder WHERE MasterPOID = (SELECT MasterPOID from WorksheetHeader_PurchaseOrder WHERE WorksheetID = @worksheetID)))";
                            break;
                        case "L":
                            // 'L' takes the store IDs listed against this worksheet in
                            // Worksheet_POLaterDisburse instead of those in WorksheetStore.
                            _storeIds = "(Select Storeid from worksheet_POLaterDisburse where worksheetID= @worksheetID )";
                            break;
                    }
                }

                // Logic for Kpi
                bool flag = true;
                // Offset in the expanded script where the next unread batch begins. It starts at 0
                // and moves past each separator as batches are sent.
                int startIndex = 0;
                // Position of the next GO at or after startIndex. A value of -1 means no separator
                // remains.
                int pos = 0;

                // Under VAT the tax on each line is subtracted inside the NET SALES and GM sums of
                // the transaction batch. For example, price 10, quantity 2, cost 6 and tax 1.5
                // give net sales 18.5 and GM 6.5 instead of 20 and 8.
                var taxSubQuery = taxSystem == TaxSystem.VAT ? "- TransactionEntry.SalesTax" : string.Empty;
                // {0} takes the parenthesised store subquery and {1} the tax term. Any literal
                // brace added to the SQL has to be doubled, or string.Format will throw. The
                // script builds dated inventory snapshots per store from InventoryTransferLog and
                // TransactionEntry. A cursor then weights quantity and quantity*cost by the days
                // each level was held. The final select divides these by DateRange to get average
                // inventory. For example, 9000 cost-days over 90 days averages 100, and a COGS of
                // 400 then gives InventoryTurnsByCost 4. GM% is (net sales - COGS) / net sales *
                // 100, so 1000 net and 600 COGS gives 40.
                // The temp tables are made local to this connection, so concurrent loads stay apart.
                var query = string.Format(qrySqlKPIData, _storeIds, taxSubQuery).Replace("##", "#");
                // Receives the text after the last GO, which is the final SELECT over the GMROI
                // table. It runs through the adapter after the loop, not inside it, so that its
                // rows can be captured.
                var sqlCommands = string.Empty;

                // Only the final select puts anything into this DataSet; the batches run in the
                // loop return nothing to it.
                var kpids = new DataSet();
                // GO separates batches for client tools and is not T-SQL, so SqlClient cannot send
                // the script whole. Splitting on it also gives each batch its own scope. That lets
                // later batches redeclare @StDate and @EndDate, and lets the insert that names the
                // Flag column compile after the ALTER TABLE that adds it.
                while (flag)
                {
                    // IndexOf matches the two capital letters anywhere after startIndex. The split
                    // therefore relies on GO appearing in the script only as a separator, and text
                    // added to the script has to keep that true.
                    pos = query.IndexOf("GO", startIndex);
                    // No further separator, so what is left is the last batch.
                    if (pos == -1)
                    {
                        // Kept for the adapter below instead of being executed here.
                        sqlCommands = query.Substring(startIndex);
                        // Clearing flag and continuing ends the loop at its next test without
                        // sending an extra command.
                        flag = false;
                        continue;
                    }
                    // The command text is the slice between startIndex and the separator. Both
                    // date parameters are declared as SqlDbType.Date, so only the day part reaches
                    // the server.
                    var sqlCmdq1 = new SqlCommand(query.Substring(startIndex, pos - startIndex))
                    {
                        Parameters = 
                           { 
                                { "@startdate1",  SqlDbType.Date },
                                { "@Enddate1",  SqlDbType.Date },
                            }
                    };

                    // The start is three calendar months before today, sent as a yyyy-MM-dd string
                    // that SqlClient converts to the Date type. The cursor batch takes its
                    // DateRange from the day difference to the end date, which is 89 to 92 days
                    // depending on the months crossed.
                    sqlCmdq1.Parameters["@startdate1"].Value = System.DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");
                    // The end is today. Both dates come from the application server's clock, not
                    // the database server's, and are recomputed for each batch.
                    sqlCmdq1.Parameters["@Enddate1"].Value = System.DateTime.Now.ToString("yyyy-MM-dd");
                    // @ItemRecID limits every inventory, transaction and item lookup in the script
                    // to this single item.
                    sqlCmdq1.Parameters.AddWithValue("@ItemRecID", itemID);
                    // @WorksheetID is bound on every batch because the store subquery can land in
                    // any of them. It is substituted into the inventory-log batch, the
                    // earliest-date batch and the transaction batch; a batch that never mentions
                    // it simply ignores it.
                    sqlCmdq1.Parameters.AddWithValue("@WorksheetID", worksheetID);
                    // Every batch must run on this one connection so the temporary tables persist
                    // from one batch to the next.
                    sqlCmdq1.Connection = sql;
                    // Allows 100 seconds per batch, so the whole script may take several times
                    // that.
                    sqlCmdq1.CommandTimeout = 100;
                    
                    // Batches run synchronously and strictly in order, each using tables built by
                    // the ones before it. An exception here abandons the remaining batches and
                    // leaves the method.
                    sqlCmdq1.ExecuteNonQuery();
                    // Steps past the two letters of the separator so the next slice starts right
                    // after them.
                    startIndex = pos + 2;
                }

                // Execute the final query and return the results.
                var sqlCmd = new SqlDataAdapter(new SqlCommand(sqlCommands, sql) { CommandTimeout = 100 });
                // The adapter calls its first result set Table. The mapping stores it in the
                // DataSet as KPIData, the name callers look up.
                sqlCmd.TableMappings.Add("Table", "KPIData");
                // The final batch needs no parameters because it reads only the GMROI temporary
                // table built earlier. GMROI is GM divided by average inventory at cost, so 9000
                // cost-days over 90 days with a GM of 250 gives 250 / 100 = 2.5. GMROI% uses net
                // sales minus COGS over the same average times 100, and is 0 whenever GM is not
                // positive.
                sqlCmd.Fill(kpids);
                // The DataSet is disconnected, so its rows stay readable after the using block
                // disposes the connection.
                return kpids;
            }
        }

        /// <summary>
        /// Loads the order history.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="worksheetStyle">The worksheet style.</param>
        /// <returns>Task&lt;DataSet&gt;.</returns>
        async Task<DataSet> IGMROIQueries.LoadOrderHistory(int itemID, int worksheetID, WorksheetStyle worksheetStyle)
        {
            // Here the store filter is a whole predicate, column name included, because each {0}
            // in the order-history template follows an AND.
            string _storeIds = string.Empty;

            // The connection is scoped to this call and is disposed once the adapter has filled
            // the DataSet.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Opened first because the planner lookup below runs through Dapper on this same
                // connection.
                await sql.OpenAsync();

                // Same store-selection rules as the KPI load; only the PurchaseOrderEntry.StoreID
                // IN prefix differs.
                if (worksheetStyle == WorksheetStyle.Future)
                {
                    // Future worksheets use only the stores with Originator 0 and need no planner
                    // lookup.
                    _storeIds = "PurchaseOrderEntry.StoreID IN (SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID AND Originator = 0 )";
                }
                else
                {
                    // Null when the worksheet has no Worksheet_POLaterDisburse row, which leaves
                    // the default predicate in place.
                    string plannerType = await sql.ExecuteScalarAsync<string>(
                    "SELECT ISNULL([PlannerType],'I') FROM [Worksheet_POLaterDisburse] WHERE [WorksheetID]=@WorksheetID",
                    new { WorksheetID = worksheetID });

                    // Default predicate for 'I', for null and for any unlisted planner code.
                    _storeIds = "PurchaseOrderEntry.StoreID IN(SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID)";

                    switch (plannerType)
                    {
                        case "M":
                            // 'M' widens the filter to all stores of the worksheets that share
                            // this worksheet's MasterPOID.
                            _storeIds = " PurchaseOrderEntry.StoreID in (SELECT DISTINCT(StoreID) AS StoreID FROM Worksheetstore\r\n" +
                                         "                         WHERE Worksheetstore.Worksheetid IN (SELECT WorksheetID FROM worksheetheader_PurchaseOrder WHERE MasterPOID = (SELECT MasterPOID from WorksheetHeader_PurchaseOrder WHERE WorksheetID = @worksheetID)))";
                            break;
                        case "L":
                            // 'L' uses the store list kept in Worksheet_POLaterDisburse for this
                            // worksheet.
                            _storeIds = "PurchaseOrderEntry.StoreID in (Select Storeid from worksheet_POLaterDisburse where worksheetID= @worksheetID )";
                            break;
                    }
                }

                // The template unions two groups of purchase orders. POType 0 and 1 are joined to
                // their supplier's name, and POType 2, 4 and 11 are joined to the other store's
                // name, shown under the same Supplier Name column. TOP 3 with ORDER BY DateCreated
                // descending keeps the three most recent rows. Rows are also grouped by line price
                // and last received date, so one order whose lines differ in those can fill more
                // than one of the three slots.
                var sqlCmd = new SqlCommand(string.Format(qryOrderHistory, _storeIds), sql);
                // @ItemID restricts both halves of the union to lines for this item.
                sqlCmd.Parameters.AddWithValue("@ItemID", itemID);
                // Bound because the store predicate, in every variant, refers to the worksheet
                // parameter.
                sqlCmd.Parameters.AddWithValue("@WorksheetID", worksheetID);

                // The adapter runs on the already open connection and leaves it open for the using
                // block to close.
                var adp = new SqlDataAdapter(sqlCmd);
                var dataset = new DataSet();

                // Fewer than three matching rows simply yield fewer rows, and none yields an empty
                // OrderHistory table.
                adp.TableMappings.Add("Table", "OrderHistory");
                adp.Fill(dataset);

                // The result holds the single OrderHistory table.
                return dataset;
            }
        }

        /// <summary>
        /// Loads the ordering guidance.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="worksheetStyle">The worksheet style.</param>
        /// <param name="supplierId">The supplier identifier.</param>
        /// <param name="ReOrderPoint">The re order point.</param>
        /// <param name="ReStockLevel">The re stock level.</param>
        /// <returns>Task&lt;DataSet&gt;.</returns>
        async Task<DataSet> IGMROIQueries.LoadOrderingGuidance(int itemID, int worksheetID, WorksheetStyle worksheetStyle, int supplierId, double? ReOrderPoint = null, double? ReStockLevel = null)
        {
            // Holds the parenthesised store subquery, reused both by the ordering query and by the
            // supplier script below.
            string _storeIds = string.Empty;
            // OG_FIELDS1 and OG_GROUPBY1 are empty, so by default the query stays flat: one row
            // per ItemDynamic row of the item in the chosen stores, which means one row per store.
            string qryOG = qryOrderingGuidance.Replace("%FIELDS%", OG_FIELDS1).Replace("%GROUPBY%", OG_GROUPBY1) ;
            
            // This single connection runs the planner lookup and all three result queries; the
            // supplier script's temporary tables live only in this session.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {

                // Opened before the Dapper planner lookup, which uses this same connection.
                await sql.OpenAsync();

                // Future worksheets use only their stores with Originator 0.
                if (worksheetStyle == WorksheetStyle.Future)
                {
                    // Parenthesised because it is placed after IN and also becomes the source of
                    // an INSERT in the supplier script.
                    _storeIds = "(SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID AND Originator = 0 )";
                }
                else
                {
                    // Null when the worksheet has no Worksheet_POLaterDisburse row; the switch
                    // then leaves the default below.
                    string plannerType = await sql.ExecuteScalarAsync<string>(
                        "SELECT ISNULL([PlannerType],'I') FROM [Worksheet_POLaterDisburse] WHERE [WorksheetID]=@WorksheetID",
                        new { WorksheetID = worksheetID });

                    // Default for 'I', for null and for unknown codes. The leading space makes no
                    // difference to the SQL.
                    _storeIds = " (SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID)";

                    // Only 'L' also changes the shape of the ordering query; 'M' changes the store
                    // set alone.
                    switch (plannerType)
                    {
                        case "M":
                            // 'M' covers every store of the worksheets sharing this worksheet's
                            // MasterPOID, and the query stays one row per store.
                            _storeIds = "(SELECT DISTINCT(StoreID) AS StoreID FROM Worksheetstore\r\n" +
                                        "                         WHERE Worksheetstore.Worksheetid IN (SELECT WorksheetID FROM worksheetheader_PurchaseOrder WHERE MasterPOID = (SELECT MasterPOID from WorksheetHeader_PurchaseOrder WHERE WorksheetID = @worksheetID)))";
                            break;
                        case "L":
                            // 'L' takes the store list from Worksheet_POLaterDisburse.
                            _storeIds = "(Select Storeid from worksheet_POLaterDisburse where worksheetID= @worksheetID )";
                            // For 'L' the flat query is wrapped in an outer select. It sums
                            // Available, Committed, RestockLevel and ReorderPoint across stores
                            // and keeps the highest LastCost, grouped by item, cost, price and
                            // OnOrder. Stores with equal cost and price merge into one row, so two
                            // stores with 5 and 7 available give one row showing 12.
                            qryOG = qryOrderingGuidance.Replace("%FIELDS%", OG_FIELDS2).Replace("%GROUPBY%", OG_GROUPBY2) ;
                            break;
                    }
                }

                // {0} appears twice here: once in the OnOrder subquery and once in the outer
                // WHERE. The subquery sums ordered minus received for the item across all chosen
                // stores, skipping status 2 and PO types 3 and 5. It is not tied to the outer row,
                // so every row carries the same total; lines of 10 ordered with 4 received and 6
                // ordered with 0 received give 12 on each row. This is also why the 'L' wrapper
                // groups by OnOrder rather than summing it.
                var cmd = new SqlCommand(string.Format(qryOG, _storeIds), sql);
                // @WorksheetID feeds the store subquery, and @ItemID both the OnOrder subquery and
                // the outer filter.
                cmd.Parameters.AddRange(new[] {
                new SqlParameter("@ItemID", itemID),
                new SqlParameter("@WorksheetID", worksheetID),
            });

                // The adapter reuses the open connection and does not close it, so the supplier
                // and price queries can follow on it.
                var sqlCmd = new SqlDataAdapter(cmd);
                // One DataSet gathers the stock rows, the supplier suggestions and the current
                // prices under separate table names.
                var retval = new DataSet();

                // The first result set is stored as ItemInv.
                sqlCmd.TableMappings.Add("Table", "ItemInv");
                // In flat mode ItemInv may hold several rows, one per store; under 'L' it holds
                // one per distinct cost and price.
                sqlCmd.Fill(retval);

                // The caller's overrides are applied only when at least one row came back, and
                // only to the first row; any further store rows keep their stored values.
                if (retval.Tables["ItemInv"].Rows.Count > 0)
                {
                    if (ReOrderPoint != null)
                    {
                        // Changes the returned table only; nothing is written back to the
                        // database. The column is addressed as ReOrderPoint while the query names
                        // it ReorderPoint, and DataTable column lookup by name ignores case when
                        // the match is unambiguous.
                        retval.Tables["ItemInv"].Rows[0]["ReOrderPoint"]= ReOrderPoint.Value;
                    }
                    if(ReStockLevel != null)
                    {
                        // Same treatment for the restock level, again on the first row only.
                        retval.Tables["ItemInv"].Rows[0]["RestockLevel"] = ReStockLevel.Value;
                    }
                }

                #region Item Suppliers

                // The same store subquery becomes the source of the INSERT into the store-ID
                // temporary table, and the ## names are turned into session-local # names. The
                // script pairs the given supplier with every chosen store, works out a suggested
                // order for each pair, and then lists the item's supplier entries.
                cmd = new SqlCommand(string.Format(qryItemSuppliers, _storeIds).Replace("##", "#"), sql);

                // @ItemID drives the supplier listing lookup, the open-order totals, the stock
                // join and the final select.
                cmd.Parameters.AddWithValue("@ItemID", itemID);
                // Seeds the one-row supplier table, so suggestions are computed only against this
                // supplier's listing of the item; a supplier with no listing still gives rows,
                // with a null listing ID.
                cmd.Parameters.AddWithValue("@SupplierID", supplierId);
                // Bound for the store subquery substituted into the script.
                cmd.Parameters.AddWithValue("@WorksheetID", worksheetID);
                // DBNull lets the script's ISNULL fall back to each store's stored reorder point,
                // while a value overrides it for every store.
                cmd.Parameters.AddWithValue("@ReorderPoint", ReOrderPoint == null? System.DBNull.Value :(object) ReOrderPoint.Value);
                // Likewise DBNull keeps each store's own restock level, and a value replaces it
                // for all stores.
                cmd.Parameters.AddWithValue("@RestockLevel", ReStockLevel == null? System.DBNull.Value : (object)ReStockLevel.Value  );
                
                // For each store, when available stock (Quantity minus QuantityCommitted) is at or
                // below the reorder point, the script orders RestockLevel minus available minus
                // open-order quantity; otherwise it orders 0. The result is then raised to the
                // listing's MinimumOrder when that is non-zero, and rounded up to whole
                // MasterPackQuantity packs when that is non-zero. Restock 50, reorder point 10,
                // available 8 and 12 on order give 30; with whole-number division a pack of 12
                // makes (30 + 11) / 12 = 3 packs, so 36.
                sqlCmd = new SqlDataAdapter(cmd);
                // The script returns three result sets: the supplier-ID table, an empty copy of
                // it, and the supplier list. Table2 is the adapter's name for the third, which is
                // stored as ItemSupplier; the first two get no mapping here.
                sqlCmd.TableMappings.Add("Table2", "ItemSupplier");
                // The open-order total used above leaves out status 2 orders, InventoryLocation 1
                // and fully received lines, and counts PO types 3 and 5 with the opposite sign.
                // The final select joins SupplierList on the item alone, so every supplier listing
                // of the item appears, cheapest first, with the suggested quantities; DISTINCT
                // collapses stores whose suggestions are equal.
                sqlCmd.Fill(retval);
                #endregion

                #region Item Prices
                // qryItemPrices has no placeholders, so the format call returns it unchanged. It
                // keeps POC_ItemPrice rows for the item whose date window includes today on the
                // database server, treating a null start as open in the past and a null end as
                // open in the future.
                cmd = new SqlCommand(string.Format(qryItemPrices, _storeIds), sql);
                // @ItemID is the only parameter this query reads.
                cmd.Parameters.AddWithValue("@ItemID", itemID);                
                // A new adapter is needed because each one carries its own command and table
                // mappings.
                sqlCmd = new SqlDataAdapter(cmd);
                // Stored as ItemCost. Each row carries the supplier code, name and currency
                // LocaleID, with 0 when no currency matches.
                sqlCmd.TableMappings.Add("Table", "ItemCost");
                // Adds the price rows beside the tables already in the DataSet.
                sqlCmd.Fill(retval);
                #endregion

                // Callers should look up ItemInv, ItemSupplier and ItemCost by name, since the
                // DataSet can also hold the unmapped tables from the supplier script.
                return retval;
            }
        }
        /// <summary>
        /// Gets the worksheet stores.
        /// </summary>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="worksheetStyle">The worksheet style.</param>
        /// <returns>Task&lt;IEnumerable&lt;System.Int32&gt;&gt;.</returns>
        public async Task<IEnumerable<int>> GetWorksheetStores(int worksheetID, WorksheetStyle worksheetStyle)
        {
            // Here the store SQL is a standalone query, so the fragments have no surrounding
            // parentheses.
            string _storeIds = string.Empty;

            // The connection lives only for this call; the list returned below does not depend on
            // it staying open.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Opened before the planner lookup, which runs on this connection.
                await sql.OpenAsync();

                // Future worksheets return only their stores with Originator 0.
                if (worksheetStyle == WorksheetStyle.Future)
                {
                    // Returns every WorksheetStore row matching the filter, with no DISTINCT.
                    _storeIds = " SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID AND Originator = 0 ";
                }
                else
                {
                    // Null when there is no Worksheet_POLaterDisburse row, which keeps the default
                    // query.
                    string plannerType = await sql.ExecuteScalarAsync<string>(
                        "SELECT ISNULL([PlannerType],'I') FROM [Worksheet_POLaterDisburse] WHERE [WorksheetID]=@WorksheetID",
                        new { WorksheetID = worksheetID });

                    // Default for 'I', for null and for unknown planner codes.
                    _storeIds = "SELECT [StoreID] FROM [WorksheetStore] Where [WorksheetID]=@WorksheetID";

                    // The same three store sources as the load methods, so the IDs returned here
                    // match the stores their queries filter on.
                    switch (plannerType)
                    {
                        case "M":
                            // 'M' is the only variant that applies DISTINCT, across all worksheets
                            // sharing the MasterPOID.
                            _storeIds = "SELECT DISTINCT(StoreID) AS StoreID FROM Worksheetstore\r\n" +
                                        "                         WHERE Worksheetstore.Worksheetid IN (SELECT WorksheetID FROM worksheetheader_PurchaseOrder WHERE MasterPOID = (SELECT MasterPOID from WorksheetHeader_PurchaseOrder WHERE WorksheetID = @worksheetID))";
                            break;
                        case "L":
                            // 'L' reads the store list kept in Worksheet_POLaterDisburse.
                            _storeIds = "Select Storeid from worksheet_POLaterDisburse where worksheetID= @worksheetID ";
                            break;
                    }
                }
                // Dapper reads the first column of each row as an int and, being buffered by
                // default, returns a filled list, so the sequence can still be enumerated after
                // the connection is disposed. The anonymous object's worksheetID becomes the
                // query's worksheet parameter, and a worksheet with no stores gives an empty
                // sequence.
                return await sql.QueryAsync<int>(_storeIds, new { worksheetID = worksheetID });                
            }
        }

        /// <summary>
        /// Loads the sales history.
        /// </summary>
        /// <param name="itemID">The item identifier.</param>
        /// <param name="worksheetID">The worksheet identifier.</param>
        /// <param name="stores">The store identifiers.</param>
        /// <param name="worksheetStyle">The worksheet style.</param>
        /// <param name="salesHistoryViewType">The period to report.</param>
        /// <param name="taxSystem">The tax system.</param>
        /// <returns>Task&lt;DataSet&gt;.</returns>
        async Task<DataSet> IGMROIQueries.LoadSalesHistory(int itemID, int worksheetID, int[] stores, WorksheetStyle worksheetStyle, SalesHistoryViewType salesHistoryViewType, TaxSystem taxSystem)
        {
            // Unlike the other loads, the store filter here comes from the caller's array, not
            // from the worksheet.
            string _storeIds = string.Empty;
            // Holds a T-SQL expression for the start of the period, evaluated on the database
            // server, not a date value.
            string fromDate = string.Empty;
            // Holds a T-SQL expression for the end of the period.
            string toDate = string.Empty;
            // Holds a quoted SQL literal that becomes the Sale Desc column.
            string desc = string.Empty;

            // The connection is scoped to this call and is disposed after the fill.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                // Opened here; the adapter keeps it open and the using block closes it.
                await sql.OpenAsync();

                // The IDs are joined as integers, so {3, 7} gives TransactionEntry.StoreID
                // IN(3,7). The array must not be empty, because IN() does not parse.
                _storeIds = string.Format("TransactionEntry.StoreID IN({0})", string.Join(",", stores));

                // A view type not listed here leaves all three strings empty, so the formatted
                // query has no date bounds and fails to parse.
                switch (salesHistoryViewType)
                {
                    case SalesHistoryViewType.ThisWeek:
                        // DATEDIFF(wk, 0, now) counts Sunday boundaries since day 0 of datetime.
                        // Adding that many weeks to day -1, the Sunday before day 0, gives
                        // midnight of the Sunday that starts the current week.
                        fromDate = "DATEADD(wk, DATEDIFF(wk, 0, GetDate()), -1)";
                        // One week on, less 3 ms. Datetime steps in roughly 3 ms ticks, so this is
                        // the last instant of Saturday and BETWEEN stops short of the next Sunday.
                        toDate = "DATEADD(ms, -3, DATEADD(wk, DATEDIFF(wk, 0, GetDate()) + 1, -1))";
                        // The label is already quoted so it drops straight into the SELECT list.
                        desc = "'This Week'";
                        break;
                    case SalesHistoryViewType.LastWeek:
                        // Midnight of the Sunday one week before the current week's Sunday.
                        fromDate = "DATEADD(wk, DATEDIFF(wk, 0, GetUTCDate())-1, -1)";
                        // The last datetime tick before the current week's Sunday.
                        toDate = "DATEADD(ms, -3, DATEADD(wk, DATEDIFF(wk, 0, GetDate()) , -1))";
                        desc = "'Last Week'";
                        break;
                    case SalesHistoryViewType.ThisMonth:
                        // DATEADD(mm, months since day 0, 0) gives midnight on the first of the
                        // current month.
                        fromDate = "DATEADD(mm, DATEDIFF(mm, 0, GetUTCDate()), 0)";
                        // The last datetime tick before the first of next month.
                        toDate = "DATEADD(ms, -3, DATEADD(mm, DATEDIFF(mm, 0, GetUTCDate()) + 1, 0))";
                        desc = "'This Month'";
                        break;
                    case SalesHistoryViewType.LastMonth:
                        // Midnight on the first of the previous month.
                        fromDate = "DATEADD(mm, DATEDIFF(mm, 0, GetUTCDate())-1, 0)";
                        // The last datetime tick before the first of the current month.
                        toDate = "DATEADD(ms, -3, DATEADD(mm, DATEDIFF(mm, 0, GetDate()) , 0)) ";
                        desc = "'Last Month'";
                        break;
                    case SalesHistoryViewType.ThisYear:
                        // Midnight on the first day of the current year.
                        fromDate = "DATEADD(yy, DATEDIFF(yy, 0, GetDate()), 0)";
                        // The last datetime tick before the first day of next year.
                        toDate = "DATEADD(ms, -3, DATEADD(yy, DATEDIFF(yy, 0, GetDate()) + 1, 0))";
                        desc = "'This Year'";
                        break;
                    case SalesHistoryViewType.LastYear:
                        // Midnight on the first day of the previous year.
                        fromDate = "DATEADD(yy, DATEDIFF(yy, 0, GetDate())-1, 0)";
                        // The last datetime tick before the first day of the current year.
                        toDate = "DATEADD(ms, -3, DATEADD(yy, DATEDIFF(yy, 0, GetDate()) , 0))";
                        desc = "'Last Year'";
                        break;
                }

                // Under VAT the line's SalesTax comes off the Profit sum only, while Total Sales
                // stays gross. Price 5, quantity 4, cost 3 and tax 2 give Total Sales 20 and
                // Profit 20 - 12 - 2 = 6.
                var taxSubQuery = taxSystem == TaxSystem.VAT ? "- (TransactionEntry.SalesTax)" : string.Empty;
                // Placeholder order: {0} the label, {1} and {2} the period bounds, {3} the store
                // predicate, {4} the tax term. The query matches entries to transactions by number
                // and store within the period and skips entries flagged IsAddMoney or of item type
                // 9. Grouping by item gives at most one row, which starts with a constant 1
                // column.
                var sqlCmd = new SqlCommand(string.Format(qrySalesHistory, desc, fromDate, toDate, _storeIds, taxSubQuery), sql);
                // @ItemID is the only parameter the sales query reads.
                sqlCmd.Parameters.AddWithValue("@ItemID", itemID);
                sqlCmd.Parameters.AddWithValue("@WorksheetID", worksheetID);
                // 0 means no time limit, so a long period such as Last Year can run as long as it
                // needs.
                sqlCmd.CommandTimeout = 0;

                // Runs on the open connection, which it leaves open.
                var adp = new SqlDataAdapter(sqlCmd);
                // Fresh DataSet holding only this period's table.
                var dataset = new DataSet();

                // The table takes the enum member's name, for example ThisWeek, so callers find it
                // by the view type they asked for.
                adp.TableMappings.Add("Table", salesHistoryViewType.ToString());
                // A period with no sales gives an empty table, not a row of zeros.
                adp.Fill(dataset);

                // Returned after disposal; the DataSet keeps its rows without the connection.
                return dataset;
            }
        }
        #endregion
    }
}
