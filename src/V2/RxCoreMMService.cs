/*
 * Writes item masters, their tags and optional opening stock through one SqlDac, and reads item
 * masters back. AddItemMaster and SetItemMaster open a transaction only when the caller has not
 * already begun one, so they can run inside a larger transaction. On an exception they roll back
 * only a transaction they opened themselves, and they return the error instead of throwing. Both
 * methods report their elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Wavegram.RxEntityFramework.DbDac;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.V2
{
    /// <summary>
    /// Input for AddItemMaster and SetItemMaster; only AddItemMaster reads InitQty and CreateType.
    /// </summary>
    public class ItemMasterOpts : BaseOpts
    {
        public ItemMaster Item { get; set; }
        /// <summary>
        /// Opening stock quantity; zero or a negative value creates no stock.
        /// </summary>
        public decimal InitQty { get; set; }
        public CreateLotTypes CreateType { get; set; }

        public List<ItemMasterTags> Tags { get; set; } = new List<ItemMasterTags>();

    }

    public class ItemMasterResult : ApiResult
    {
        public ItemMaster Item { get; set; }

        /// <summary>
        /// Set only when AddItemMaster creates opening stock; otherwise it stays null.
        /// </summary>
        public List<ItemStockMaster> Stocks { get; set; }

        /// <summary>
        /// Only SetItemMaster fills this list; AddItemMaster leaves it empty.
        /// </summary>
        public List<ItemMasterTags> Tags { get; set; } = new List<ItemMasterTags>();
    }


    public class RxCoreMMService
    {
        public async Task<ItemMasterResult> AddItemMaster(ItemMasterOpts opts, SqlDac dac = null)
        {
            ItemMasterResult result = new ItemMasterResult() { IsSuccess = true };
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // When the caller already holds a transaction, this method does not begin, commit or
            // roll back, and leaves those steps to the caller.
            var isBeginTrans = dac.IsBeginTran();

            try
            {
                if (!isBeginTrans)
                    dac.BeginTran();

                // The caller's item object is changed in place: it is flagged as new and given the
                // company, division and user from opts.
                var item = opts.Item;
                item.__IsNew = true;
                item.ComCode = opts.ComCode;
                item.DivCode = opts.DivCode;
                item.CreateUser = opts.User;
                ItemMaster res = await MesCoreDB.DB_MM_ItemMaster.OnlyEntityInsertOrUpdate(item, dac);
                result.Item = res;

                if (opts.InitQty > 0)
                {
                    // Opening stock always gets status Good, the current time as BsDate and SbCode
                    // "110". The ItemID comes from the saved row, which links the stock to the new
                    // item.
                    var stockOpt = new CreateStockItemOptions
                    {
                        ItemID = result.Item.ItemID,
                        ComCode = opts.ComCode,
                        DivCode = opts.DivCode,
                        User = opts.User,
                        CreateType = opts.CreateType,
                        Qty = opts.InitQty,
                        Status = LotState.Good,
                        BsDate = System.DateTime.Now,
                        SbCode = "110"
                    };

                    var stockRes = await RxCoreService.StockService.CreateStockItem(stockOpt, dac);
                    result.Stocks = stockRes.CreatedItems;
                }

                // Tags are inserted after the item is saved, because each tag needs the item's
                // ItemID.
                foreach (var tag in opts.Tags)
                {
                    tag.__IsNew = true;
                    tag.ItemID = res.ItemID;
                    tag.TagValue = tag.TagValue;
                    await MesCoreDB.DB_MM_ItemMasterTags.OnlyEntityInsert(tag, dac);
                }

                if (!isBeginTrans)
                    dac.Commit();
            }
            catch (Exception ex)
            {
                if (!isBeginTrans)
                    dac.RollBack();

                result.IsSuccess = false;
                // The caller receives the exception's message and stack trace in ErrorMessage.
                result.ErrorMessage = $"{ex.Message}, {ex.StackTrace}";
            }
            finally
            {
                stopWatch.Stop();
                // Record the elapsed time in milliseconds.
                result.ProcessElapsed = stopWatch.Elapsed.TotalMilliseconds;
            }

            return result;
        }

        public async Task<ItemMasterResult> SetItemMaster(ItemMasterOpts opts, SqlDac dac = null)
        {
            ItemMasterResult result = new ItemMasterResult() { IsSuccess = true };
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            var isBeginTrans = dac.IsBeginTran();

            try
            {
                if (!isBeginTrans)
                    dac.BeginTran();

                // Unlike AddItemMaster, this method does not apply the company, division and user
                // from opts. The item is saved as given and flagged for update.
                var item = opts.Item;
                item.__IsUpdate = true;
                ItemMaster res = await MesCoreDB.DB_MM_ItemMaster.OnlyEntityInsertOrUpdate(item, dac);
                result.Item = res;

                foreach (var tag in opts.Tags)
                {
                    // A TagID of 0 marks a tag that is not stored yet, so it is inserted. Any
                    // other tag is updated, and TagValue is the only field written.
                    if (tag.TagID == 0)
                    {
                        tag.__IsNew = true;
                    }
                    else
                    {
                        tag.__IsUpdate = true;
                        tag.__UpdateFields.Add("TagValue");
                    }

                    tag.ItemID = res.ItemID;
                    tag.TagValue = tag.TagValue;
                    var dbTag = await MesCoreDB.DB_MM_ItemMasterTags.OnlyEntityInsertOrUpdate(tag, dac);
                    result.Tags.Add(dbTag);
                }

                if (!isBeginTrans)
                    dac.Commit();
            }
            catch (Exception ex)
            {
                if (!isBeginTrans)
                    dac.RollBack();

                result.IsSuccess = false;
                result.ErrorMessage = $"{ex.Message}, {ex.StackTrace}";
            }
            finally
            {
                stopWatch.Stop();
                // Record the elapsed time in milliseconds.
                result.ProcessElapsed = stopWatch.Elapsed.TotalMilliseconds;
            }

            return result;
        }

        public async Task<ItemMasterResult> AddItemImage(int id, String contents, SqlDac dac = null)
        {
            ItemMasterResult res = new ItemMasterResult();

            try
            {
                await Task.Delay(0);

                // Single quotes are doubled so the contents stay inside the SQL string literal,
                // and null becomes an empty string. For example, it's becomes it''s.
                var safeContents = (contents ?? string.Empty).Replace("'", "''");
                // One command batch deletes the item's rows tagged Image and then inserts a row
                // tagged image.
                string cmd = $"delete mm.ItemMasterTags where ItemID = {id} and Tag ='Image'  " +
                            $"insert into mm.ItemMasterTags(ItemID, Tag, TagContents) values ({id}, 'image', '{safeContents}')";

                dac.CommandText = cmd;
                dac.ExecuteNonQuery();

                res.IsSuccess = true;
                return res;

            }
            catch (Exception e)
            {
                // On failure only the message is returned. This method opens no transaction and
                // records no elapsed time.
                res.ErrorMessage = e.Message;
                return res;
            }
        }

        /// <summary>
        /// Lists the item masters.
        /// </summary>
        public async Task<IEnumerable<ItemMaster>> GetItemMaster(SqlDac dac = null)
        {
            // GetOnlyItemsAsync takes no dac argument, so the accessor's Dac is set first for the
            // query to use.
            MesCoreDB.DB_MM_ItemMaster.Dac = dac;
            return await MesCoreDB.DB_MM_ItemMaster.GetOnlyItemsAsync();
        }


    }
}
