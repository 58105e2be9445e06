/*
 * Prices the lines of a transaction under a tiered quantity discount. It sums the quantity of all
 * lines sharing a deal, splits that total into per-level unit budgets, then gives each line a
 * schema discount level and a unit price. Transaction_ApplyQuantityDiscountForSchema builds the
 * budget, using PopulateSchemaItemList for a second tier, and walks the lines. A line that fits in
 * one level is priced by TransactionItem_ApplyValueToSchemaDiscount; a larger line is split by
 * TransactionItem_GetValueForchemaDiscountWitMixLevel and priced at a blended average by
 * TransactionItem_ApplyValueToSchemaDiscountWitMixLevel. Per-level prices are cached in
 * _itemDiscountSchemaDictionaryGeneral by ItemLookupCode and kept between calls.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Core Methods
        /// <summary>
        /// Runs for one line but reprices every line in that line's deal group. The budget
        /// dictionary maps each level to how many units may still be priced at it. It is filled
        /// from the highest threshold the group total reaches, and whatever reaches no threshold
        /// goes to Level0. The lines then draw from that budget in the order the collection yields
        /// them, so earlier lines take units first. Each line that has a schema discount and finds
        /// budget left raises OnItemEvent_Changed.
        /// </summary>
        public void Transaction_ApplyQuantityDiscountForSchema(Core.Shared.Contracts.Models.ITransactionItem transactionItem)
        {
            // A zero or negative quantity on the triggering line leaves every line in the
            // transaction untouched.
            if (transactionItem.Quantity > 0)
            {
                if (transactionItem.Item != null && transactionItem.Item.QuantityDiscount != null)
                {
                    // The type is read from the line's own QuantityDiscount. Any other type makes
                    // this method do nothing.
                    if (transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Any || transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Combination || transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Single)
                    {
                        // Holds the lines that share the deal. They are counted toward the
                        // thresholds and then repriced.
                        IEnumerable<Core.Shared.Contracts.Models.ITransactionItem> transactionItems = null;
                        if (transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Single)
                        {
                            // For Single, only lines with the same ItemLookupCode form the group.
                            // Lines with zero or negative quantity are excluded, so they neither
                            // count toward a threshold nor get repriced.
                            transactionItems = this.TransactionItemCollection.Where(x => x.Quantity > 0).Where(x => x.ItemLookupCode == transactionItem.ItemLookupCode);
                        }
                        else
                        {
                            // For Any and Combination, the group is every positive line bound to
                            // the same quantity discount ID, whatever the item. Different items
                            // can therefore reach a threshold together, while lines with no
                            // quantity discount are left out.
                            transactionItems = this.TransactionItemCollection.Where(x => x.Quantity > 0).Where(x => x.QuantityDiscount != null && x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID);
                        }
                        // The query is deferred: Sum evaluates it here and the foreach below
                        // evaluates it again. For example, three group lines of 2, 1 and 4 units
                        // give a total of 7.
                        double quantity = transactionItems.Sum(x => x.Quantity);
                        // In every branch below, the values added here sum to the group total, so
                        // the whole quantity is covered when lines draw from it.
                        var schemaItemList = new Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double>();
                        var remainQuantity = quantity;
                        // Tiers are tested from Quantity4 down, and a threshold of zero means that
                        // tier is unused. Only the first tier reached takes whole multiples of its
                        // threshold.
                        if (transactionItem.Item.QuantityDiscount.Quantity4 > 0 && quantity >= transactionItem.Item.QuantityDiscount.Quantity4)
                        {
                            // With DiscountOddItems true, the else branch puts the entire total,
                            // leftovers included, at this level.
                            if (transactionItem.QuantityDiscount.DiscountOddItems == false)
                            {
                                // Floor and % work on doubles, so a fractional total keeps its
                                // fraction in the remainder. For example, 23.5 with Quantity4 = 10
                                // leaves 3.5.
                                double q = (Math.Floor(quantity / transactionItem.Item.QuantityDiscount.Quantity4));
                                remainQuantity = quantity % transactionItem.Item.QuantityDiscount.Quantity4;
                                // Example: Quantity4 = 10 and a total of 23 give q = 2, a Level4
                                // budget of 20 and a remainder of 3.
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level4, q * transactionItem.Item.QuantityDiscount.Quantity4);

                                // The remainder is offered to the highest lower tier it reaches,
                                // and PopulateSchemaItemList takes just one block of it.
                                // Continuing the example with Quantity3 = 5, Quantity2 = 2 and odd
                                // items not discounted on the item: 3 skips Level3, one Level2
                                // block of 2 is taken, and the last unit lands in Level0.
                                if (transactionItem.Item.QuantityDiscount.Quantity3 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity3)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level3);
                                }
                                else if (transactionItem.Item.QuantityDiscount.Quantity2 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity2)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level2);
                                }
                                else if (transactionItem.Item.QuantityDiscount.Quantity1 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity1)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level1);
                                }
                                else if (remainQuantity > 0)
                                {
                                    // A remainder below every lower threshold is budgeted at
                                    // Level0, the regular-price level.
                                    if (!schemaItemList.ContainsKey(Core.Shared.Enumerations.SchemaDicountLevel.Level0))
                                    {
                                        schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, remainQuantity);
                                    }
                                    else
                                    {
                                        schemaItemList[Core.Shared.Enumerations.SchemaDicountLevel.Level0] += remainQuantity;
                                    }
                                }
                            }
                            else
                            {
                                // With odd items discounted, one key holds the full total, for
                                // example all 23 units at Level4.
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level4, quantity);
                            }
                        }
                        else if (transactionItem.Item.QuantityDiscount.Quantity3 > 0 && quantity >= transactionItem.Item.QuantityDiscount.Quantity3)
                        {
                            if (transactionItem.QuantityDiscount.DiscountOddItems == false)
                            {
                                // Example: Quantity3 = 5 and a total of 12 give a Level3 budget of
                                // 10 and a remainder of 2. That remainder is then tried against
                                // Quantity2 and Quantity1, or else goes to Level0.
                                double q = (Math.Floor(quantity / transactionItem.Item.QuantityDiscount.Quantity3));
                                remainQuantity = quantity % transactionItem.Item.QuantityDiscount.Quantity3;
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level3, q * transactionItem.Item.QuantityDiscount.Quantity3);
                                if (transactionItem.Item.QuantityDiscount.Quantity2 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity2)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level2);
                                }
                                else if (transactionItem.Item.QuantityDiscount.Quantity1 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity1)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level1);
                                }
                                else if (remainQuantity > 0)
                                {
                                    if (!schemaItemList.ContainsKey(Core.Shared.Enumerations.SchemaDicountLevel.Level0))
                                    {
                                        schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, remainQuantity);
                                    }
                                    else
                                    {
                                        schemaItemList[Core.Shared.Enumerations.SchemaDicountLevel.Level0] += remainQuantity;
                                    }
                                }
                            }
                            else
                            {
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level3, quantity);
                            }
                        }
                        else if (transactionItem.Item.QuantityDiscount.Quantity2 > 0 && quantity >= transactionItem.Item.QuantityDiscount.Quantity2)
                        {
                            if (transactionItem.QuantityDiscount.DiscountOddItems == false)
                            {
                                // Example: Quantity2 = 4 and a total of 9 give a Level2 budget of
                                // 8 and a remainder of 1.
                                double q = (Math.Floor(quantity / transactionItem.Item.QuantityDiscount.Quantity2));
                                remainQuantity = quantity % transactionItem.Item.QuantityDiscount.Quantity2;
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level2, q * transactionItem.Item.QuantityDiscount.Quantity2);

                                if (transactionItem.Item.QuantityDiscount.Quantity1 > 0 && remainQuantity >= transactionItem.Item.QuantityDiscount.Quantity1)
                                {
                                    PopulateSchemaItemList(transactionItem, schemaItemList, remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel.Level1);
                                }
                                else if (remainQuantity > 0)
                                {
                                    if (!schemaItemList.ContainsKey(Core.Shared.Enumerations.SchemaDicountLevel.Level0))
                                    {
                                        schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, remainQuantity);
                                    }
                                    else
                                    {
                                        schemaItemList[Core.Shared.Enumerations.SchemaDicountLevel.Level0] += remainQuantity;
                                    }
                                }
                            }
                            else
                            {
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level2, quantity);
                            }
                        }
                        else if (transactionItem.Item.QuantityDiscount.Quantity1 > 0 && quantity >= transactionItem.Item.QuantityDiscount.Quantity1)
                        {
                            if (transactionItem.QuantityDiscount.DiscountOddItems == false)
                            {
                                // Example: Quantity1 = 3 and a total of 8 give a Level1 budget of
                                // 6 and 2 units at Level0.
                                double q = (Math.Floor(quantity / transactionItem.Item.QuantityDiscount.Quantity1));
                                remainQuantity = quantity % transactionItem.Item.QuantityDiscount.Quantity1;
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level1, q * transactionItem.Item.QuantityDiscount.Quantity1);
                                if (remainQuantity > 0)
                                {
                                    if (!schemaItemList.ContainsKey(Core.Shared.Enumerations.SchemaDicountLevel.Level0))
                                    {
                                        schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, remainQuantity);
                                    }
                                    else
                                    {
                                        schemaItemList[Core.Shared.Enumerations.SchemaDicountLevel.Level0] += remainQuantity;
                                    }
                                }
                            }
                            else
                            {
                                schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level1, quantity);
                            }
                        }
                        else
                        {
                            // No threshold reached: the whole total is priced at Level0.
                            schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, quantity);
                        }
                        if (schemaItemList.Count > 0)
                        {
                            // The group includes the line that triggered the call.
                            foreach (var tmpTransactionItem in transactionItems)
                            {
                                var itemDiscountSchemaDictionary = new Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, Tuple<decimal, Core.Shared.Enumerations.PriceSource>>();
                                // The per-code cache is created empty and registered on first
                                // sight. Lines with the same code, in this call and later ones,
                                // then share it. The dictionary allocated just above is discarded
                                // when a cache already exists.
                                if (_itemDiscountSchemaDictionaryGeneral.ContainsKey(tmpTransactionItem.ItemLookupCode))
                                {
                                    itemDiscountSchemaDictionary = _itemDiscountSchemaDictionaryGeneral[tmpTransactionItem.ItemLookupCode];
                                }
                                else
                                {
                                    _itemDiscountSchemaDictionaryGeneral.Add(tmpTransactionItem.ItemLookupCode, itemDiscountSchemaDictionary);
                                }
                                // A line whose item has no schema discount is skipped: it consumes
                                // no budget and raises no change event. Once the budget is used
                                // up, every remaining line is skipped the same way.
                                if (tmpTransactionItem.Item.SchemaDiscount != null && schemaItemList.Any())
                                {
                                    // Single-unit line. A value of -1 cannot reach this point,
                                    // because the group filter keeps only positive quantities.
                                    if (tmpTransactionItem.Quantity == 1 || tmpTransactionItem.Quantity == -1)
                                    {
                                        // A unit line keeps the level it already holds across
                                        // repeated calls, as long as that level still has budget.
                                        if (schemaItemList.ContainsKey(tmpTransactionItem.CurrentSchemaDicountLevel))
                                        {
                                            TransactionItem_ApplyValueToSchemaDiscount(tmpTransactionItem, tmpTransactionItem.CurrentSchemaDicountLevel, tmpTransactionItem.Item.SchemaDiscount, itemDiscountSchemaDictionary);
                                            // The unit is subtracted from the budget. The key is
                                            // dropped once its budget is used up, so
                                            // FirstOrDefault moves on to the next entry for later
                                            // lines.
                                            if (schemaItemList[tmpTransactionItem.CurrentSchemaDicountLevel] > tmpTransactionItem.Quantity)
                                                schemaItemList[tmpTransactionItem.CurrentSchemaDicountLevel] -= tmpTransactionItem.Quantity;
                                            else
                                                schemaItemList.Remove(tmpTransactionItem.CurrentSchemaDicountLevel);
                                        }
                                        else
                                        {
                                            // Otherwise the unit takes whichever level the budget
                                            // dictionary yields first.
                                            var tmpSchemaItemList = schemaItemList.FirstOrDefault();

                                            TransactionItem_ApplyValueToSchemaDiscount(tmpTransactionItem, tmpSchemaItemList.Key, tmpTransactionItem.Item.SchemaDiscount, itemDiscountSchemaDictionary);
                                            if (schemaItemList[tmpSchemaItemList.Key] > tmpTransactionItem.Quantity)
                                                schemaItemList[tmpSchemaItemList.Key] -= tmpTransactionItem.Quantity;
                                            else
                                                schemaItemList.Remove(tmpSchemaItemList.Key);
                                        }
                                    }
                                    else
                                    {
                                        // Multi-unit or fractional line: start from the first
                                        // level the budget dictionary yields.
                                        var tmpSchemaItemList = schemaItemList.FirstOrDefault();
                                        if (tmpSchemaItemList.Value >= tmpTransactionItem.Quantity)
                                        {
                                            // That one level covers the whole line. Passing a null
                                            // cache makes
                                            // TransactionItem_ApplyValueToSchemaDiscount compute a
                                            // fresh price instead of reusing the per-code cache.
                                            TransactionItem_ApplyValueToSchemaDiscount(tmpTransactionItem, tmpSchemaItemList.Key, tmpTransactionItem.Item.SchemaDiscount, null);
                                            schemaItemList[tmpSchemaItemList.Key] -= tmpTransactionItem.Quantity;
                                            // A budget used up exactly is removed, so the next
                                            // line starts from the next level.
                                            if (schemaItemList[tmpSchemaItemList.Key] == 0)
                                                schemaItemList.Remove(tmpSchemaItemList.Key);
                                        }
                                        else
                                        {
                                            // The line spans several levels. mixSchemaDict
                                            // collects how many of its units fall in each level,
                                            // those units are taken out of the shared budget, and
                                            // the line is given one averaged unit price.
                                            var mixSchemaDict = new Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double>();
                                            TransactionItem_GetValueForchemaDiscountWitMixLevel(tmpTransactionItem, tmpTransactionItem.Quantity, schemaItemList, mixSchemaDict);
                                            TransactionItem_ApplyValueToSchemaDiscountWitMixLevel(tmpTransactionItem, mixSchemaDict);
                                        }
                                    }
                                    // Raised for every line that passed the schema discount check,
                                    // even if its price ended up unchanged.
                                    OnItemEvent_Changed(tmpTransactionItem);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Giảm giá đạt số lượng
        /// </summary>
        private static void PopulateSchemaItemList(Core.Shared.Contracts.Models.ITransactionItem transactionItem, Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double> schemaItemList, double remainQuantity, Core.Shared.Enumerations.SchemaDicountLevel schemaDicountLevel)
        {
            // Adds exactly one block of the given tier's threshold, then routes the rest of
            // remainQuantity. It goes to Level0 when the item's DiscountOddItems is false, and
            // stays at this same tier otherwise. Example: a remainder of 9 with Quantity3 = 4
            // gives Level3 = 4 and Level0 = 5, not two Level3 blocks. The caller passes only
            // Level1 to Level3, each level key is still new at that point, and any other level
            // falls to default, adding nothing.
            double tmpRemainQuantity = 0;
            switch (schemaDicountLevel)
            {
                case Core.Shared.Enumerations.SchemaDicountLevel.Level1:
                    schemaItemList.Add(schemaDicountLevel, transactionItem.Item.QuantityDiscount.Quantity1);
                    tmpRemainQuantity = remainQuantity - transactionItem.Item.QuantityDiscount.Quantity1;
                    break;
                case Core.Shared.Enumerations.SchemaDicountLevel.Level2:
                    schemaItemList.Add(schemaDicountLevel, transactionItem.Item.QuantityDiscount.Quantity2);
                    tmpRemainQuantity = remainQuantity - transactionItem.Item.QuantityDiscount.Quantity2;
                    break;
                case Core.Shared.Enumerations.SchemaDicountLevel.Level3:
                    schemaItemList.Add(schemaDicountLevel, transactionItem.Item.QuantityDiscount.Quantity3);
                    tmpRemainQuantity = remainQuantity - transactionItem.Item.QuantityDiscount.Quantity3;
                    break;
                case Core.Shared.Enumerations.SchemaDicountLevel.Level4:
                    schemaItemList.Add(schemaDicountLevel, transactionItem.Item.QuantityDiscount.Quantity4);
                    tmpRemainQuantity = remainQuantity - transactionItem.Item.QuantityDiscount.Quantity4;
                    break;
                default:
                    break;
            }
            // A remainder exactly equal to one block leaves nothing to route.
            if (tmpRemainQuantity > 0)
            {
                // This flag is read from the item's quantity discount, while the caller's branch
                // tested the line's.
                if (transactionItem.Item.QuantityDiscount.DiscountOddItems == false)
                {

                    if (!schemaItemList.ContainsKey(Core.Shared.Enumerations.SchemaDicountLevel.Level0))
                    {
                        schemaItemList.Add(Core.Shared.Enumerations.SchemaDicountLevel.Level0, tmpRemainQuantity);
                    }
                    else
                    {
                        schemaItemList[Core.Shared.Enumerations.SchemaDicountLevel.Level0] += tmpRemainQuantity;
                    }

                }
                else
                {
                    if (!schemaItemList.ContainsKey(schemaDicountLevel))
                    {
                        schemaItemList.Add(schemaDicountLevel, tmpRemainQuantity);
                    }
                    else
                    {
                        schemaItemList[schemaDicountLevel] += tmpRemainQuantity;
                    }
                }
            }

        }

        /// <summary>
        /// Splits the quantity of a line across the remaining schema discount levels
        /// </summary>
        private void TransactionItem_GetValueForchemaDiscountWitMixLevel(Core.Shared.Contracts.Models.ITransactionItem transactionItem, double quantity, Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double> schemaItemList, Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double> mixSchemaDict)
        {
            // Splits a line's quantity over the budget recursively, in the order the budget yields
            // its entries. Each budget smaller than what is left is moved whole into mixSchemaDict
            // and removed. The first budget that covers the rest gives only what is needed and
            // keeps its surplus. Example: budgets Level2 = 2 then Level0 = 1 and a line of 3 give
            // mixSchemaDict Level2 = 2 and Level0 = 1, and both budgets end up removed. Each
            // recursive step removes one entry, so the depth is bounded by the budget's size.
            if (quantity == 0)
            {
                // A zero quantity has nothing to split.
                return;
            }
            // On an empty budget, FirstOrDefault yields a default pair with value 0. That falls to
            // the else branch, which records the rest of the quantity under the enum's default
            // member without touching the budget.
            var tmpSchemaItem = schemaItemList.FirstOrDefault();
            if (tmpSchemaItem.Value != 0 && tmpSchemaItem.Value < quantity)
            {
                mixSchemaDict.Add(tmpSchemaItem.Key, tmpSchemaItem.Value);
                schemaItemList.Remove(tmpSchemaItem.Key);
                // Recursion continues with only the units not yet assigned.
                quantity = quantity - tmpSchemaItem.Value;
                TransactionItem_GetValueForchemaDiscountWitMixLevel(transactionItem, quantity, schemaItemList, mixSchemaDict);
            }
            else
            {
                if (!mixSchemaDict.ContainsKey(tmpSchemaItem.Key))
                {
                    // The units still unassigned are taken from this level.
                    mixSchemaDict.Add(tmpSchemaItem.Key, quantity);
                }
                else
                {
                    mixSchemaDict[tmpSchemaItem.Key] -= quantity;
                }
                // The budget entry is reduced by what this line took and removed when it reaches
                // zero, so later lines see only the surplus.
                if (schemaItemList.ContainsKey(tmpSchemaItem.Key))
                {
                    schemaItemList[tmpSchemaItem.Key] -= quantity;
                    if (schemaItemList[tmpSchemaItem.Key] <= 0)
                        schemaItemList.Remove(tmpSchemaItem.Key);
                }
            }
        }

        /// <summary>
        /// Apply Value To SchemaDiscount With MixLevel
        /// </summary>
        private void TransactionItem_ApplyValueToSchemaDiscountWitMixLevel(Core.Shared.Contracts.Models.ITransactionItem transactionItem, Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, double> mixSchemaDict)
        {
            // These four totals sum, over each level in mixSchemaDict, the unit price times the
            // units at that level. After the loop they are divided by the line quantity to give
            // averages.
            decimal price = 0;
            decimal priceA = 0;
            decimal priceB = 0;
            decimal priceC = 0;

            foreach (var tmpMixSchemaDict in mixSchemaDict)
            {
                switch (tmpMixSchemaDict.Key)
                {
                    // Level0 units are charged at the regular price: the line's own price when it
                    // was set by hand, otherwise the value from Item_GetEffectivePrice. Their A, B
                    // and C prices use the item's PriceA, PriceB and PriceC.
                    case Core.Shared.Enumerations.SchemaDicountLevel.Level0:
                        Tuple<decimal, Core.Shared.Enumerations.PriceSource> effectivePrice = null;
                        if (!transactionItem.IsPriceManuallySet)
                        {
                            effectivePrice = Item_GetEffectivePrice(transactionItem.Item);
                        }
                        else
                        {
                            effectivePrice = new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(transactionItem.EffectivePrice, Core.Shared.Enumerations.PriceSource.ItemManual);
                        }

                        price += effectivePrice.Item1 * (decimal)tmpMixSchemaDict.Value;
                        priceA += transactionItem.Item.PriceA * (decimal)tmpMixSchemaDict.Value;
                        priceB += transactionItem.Item.PriceB * (decimal)tmpMixSchemaDict.Value;
                        priceC += transactionItem.Item.PriceC * (decimal)tmpMixSchemaDict.Value;
                        break;
                    // Levels 1 to 4 use the matching schema discount price and its A, B and C
                    // variants.
                    case Core.Shared.Enumerations.SchemaDicountLevel.Level1:
                        price += transactionItem.Item.SchemaDiscount.Price1 * (decimal)tmpMixSchemaDict.Value;
                        priceA += transactionItem.Item.SchemaDiscount.Price1A * (decimal)tmpMixSchemaDict.Value;
                        priceB += transactionItem.Item.SchemaDiscount.Price1B * (decimal)tmpMixSchemaDict.Value;
                        priceC += transactionItem.Item.SchemaDiscount.Price1C * (decimal)tmpMixSchemaDict.Value;
                        break;
                    case Core.Shared.Enumerations.SchemaDicountLevel.Level2:
                        price += transactionItem.Item.SchemaDiscount.Price2 * (decimal)tmpMixSchemaDict.Value;
                        priceA += transactionItem.Item.SchemaDiscount.Price2A * (decimal)tmpMixSchemaDict.Value;
                        priceB += transactionItem.Item.SchemaDiscount.Price2B * (decimal)tmpMixSchemaDict.Value;
                        priceC += transactionItem.Item.SchemaDiscount.Price2C * (decimal)tmpMixSchemaDict.Value;
                        break;
                    case Core.Shared.Enumerations.SchemaDicountLevel.Level3:
                        price += transactionItem.Item.SchemaDiscount.Price3 * (decimal)tmpMixSchemaDict.Value;
                        priceA += transactionItem.Item.SchemaDiscount.Price3A * (decimal)tmpMixSchemaDict.Value;
                        priceB += transactionItem.Item.SchemaDiscount.Price3B * (decimal)tmpMixSchemaDict.Value;
                        priceC += transactionItem.Item.SchemaDiscount.Price3C * (decimal)tmpMixSchemaDict.Value;
                        break;
                    case Core.Shared.Enumerations.SchemaDicountLevel.Level4:
                        price += transactionItem.Item.SchemaDiscount.Price4 * (decimal)tmpMixSchemaDict.Value;
                        priceA += transactionItem.Item.SchemaDiscount.Price4A * (decimal)tmpMixSchemaDict.Value;
                        priceB += transactionItem.Item.SchemaDiscount.Price4B * (decimal)tmpMixSchemaDict.Value;
                        priceC += transactionItem.Item.SchemaDiscount.Price4C * (decimal)tmpMixSchemaDict.Value;
                        break;
                    // Keys other than Level0 to Level4 add nothing to the totals, yet the division
                    // below still uses the line's full quantity.
                    default:
                        break;
                }
            }
            // Example: 2 units at Level2 with Price2 = 8 plus 1 unit at a regular price of 10, on
            // a line of 3, give 26 / 3, about 8.67 per unit. The quantity is nonzero because the
            // caller reaches this path only with positive quantities.
            var tmpPrice = (price / (decimal)transactionItem.Quantity);
            var tmpPriceA = (priceA / (decimal)transactionItem.Quantity);
            var tmpPriceB = (priceB / (decimal)transactionItem.Quantity);
            var tmpPriceC = (priceC / (decimal)transactionItem.Quantity);
            // If the average equals the current effective price, nothing is written: level,
            // discount prices and tax stay as they were.
            if (tmpPrice != transactionItem.EffectivePrice)
            {
                transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                transactionItem.Item.PriceDiscountA = tmpPriceA;
                transactionItem.Item.PriceDiscountB = tmpPriceB;
                transactionItem.Item.PriceDiscountC = tmpPriceC;
                // Schema5 records that the line holds a blend. The budget built by
                // Transaction_ApplyQuantityDiscountForSchema never uses it as a key.
                transactionItem.CurrentSchemaDicountLevel = Core.Shared.Enumerations.SchemaDicountLevel.Schema5;
                Tuple<decimal, Core.Shared.Enumerations.PriceSource> effectivePrice = null;
                // The averaged price goes through
                // Item_GetEffectivePrice_In_QuantityDiscount_Processing. The returned price is
                // used either way, and the source stays ItemDiscount_X only when that price comes
                // back unchanged.
                effectivePrice = Item_GetEffectivePrice_In_QuantityDiscount_Processing(transactionItem, tmpPrice);
                var calculatePrice = effectivePrice.Item1;
                if (calculatePrice == tmpPrice)
                {
                    transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                }
                else
                {
                    transactionItem.PriceSource = effectivePrice.Item2;
                }

                transactionItem.ChangeItemEffectivePrice(calculatePrice);

                // Sales tax is recalculated after the new price is set. In this file only this
                // blended path calls CalculateSalesTax.
                transactionItem.CalculateSalesTax();
            }
        }

        /// <summary>
        /// Apply Value To SchemaDiscount
        /// </summary>
        private void TransactionItem_ApplyValueToSchemaDiscount(Core.Shared.Contracts.Models.ITransactionItem transactionItem, Core.Shared.Enumerations.SchemaDicountLevel schemaDicountLevel, ISchemaDiscount schemaDiscountModel, Dictionary<SelneRia.POS.Core.Shared.Enumerations.SchemaDicountLevel, Tuple<decimal, SelneRia.POS.Core.Shared.Enumerations.PriceSource>> itemDiscountSchemaDictionary)
        {
            // Puts one line at a single level's price, behind the same guards as the entry method.
            // The cache maps each level to the price and source last computed for it.
            if (schemaDiscountModel != null)
            {
                if (transactionItem.Item != null && transactionItem.Item.QuantityDiscount != null)
                {
                    if (transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Any || transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Combination || transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Single)
                    {
                        var tmpPrice = transactionItem.EffectivePrice;
                        Tuple<decimal, Core.Shared.Enumerations.PriceSource> effectivePrice = null;
                        // A null cache, passed for multi-unit lines, or a Combination deal gets a
                        // throwaway dictionary. Those prices are computed fresh each time and
                        // never stored in _itemDiscountSchemaDictionaryGeneral.
                        if (itemDiscountSchemaDictionary == null || transactionItem.QuantityDiscount.Type == Core.Shared.Enumerations.QuantityDiscountType.Combination)
                        {
                            itemDiscountSchemaDictionary = new Dictionary<Core.Shared.Enumerations.SchemaDicountLevel, Tuple<decimal, Core.Shared.Enumerations.PriceSource>>();
                        }
                        // A cache hit needs the same level and a line PriceSource equal to the
                        // cached source. The cached price is then reused, and the A, B and C
                        // discount prices are left untouched. Levels 1 to 4 are cached with
                        // ItemDiscount_X, so a line given another source misses here and is
                        // recomputed.
                        if (itemDiscountSchemaDictionary.ContainsKey(schemaDicountLevel) && transactionItem.PriceSource == itemDiscountSchemaDictionary[schemaDicountLevel].Item2)
                        {
                            effectivePrice = itemDiscountSchemaDictionary[schemaDicountLevel];
                            transactionItem.PriceSource = effectivePrice.Item2;
                            transactionItem.ChangeItemEffectivePrice(effectivePrice.Item1);
                            transactionItem.CurrentSchemaDicountLevel = schemaDicountLevel;
                            return;
                        }
                        else if (itemDiscountSchemaDictionary.ContainsKey(schemaDicountLevel))
                        {
                            // The stale entry is removed so the Add in the switch below cannot hit
                            // a duplicate key.
                            itemDiscountSchemaDictionary.Remove(schemaDicountLevel);
                        }

                        switch (schemaDicountLevel)
                        {
                            // Level0 restores regular pricing. The A, B and C discount prices
                            // reset to the item's normal prices, and a hand-set price is kept with
                            // source ItemManual.
                            case Core.Shared.Enumerations.SchemaDicountLevel.Level0:
                                transactionItem.Item.PriceDiscountA = transactionItem.Item.PriceA;
                                transactionItem.Item.PriceDiscountB = transactionItem.Item.PriceB;
                                transactionItem.Item.PriceDiscountC = transactionItem.Item.PriceC;

                                if (!transactionItem.IsPriceManuallySet)
                                {
                                    effectivePrice = Item_GetEffectivePrice(transactionItem.Item);
                                }
                                else
                                {
                                    effectivePrice = new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(transactionItem.EffectivePrice, Core.Shared.Enumerations.PriceSource.ItemManual);
                                }
                                transactionItem.ChangeItemEffectivePrice(effectivePrice.Item1);
                                transactionItem.PriceSource = effectivePrice.Item2;
                                // Level0 is cached with whichever source was chosen, so a later
                                // hit needs the line to still carry that source.
                                itemDiscountSchemaDictionary.Add(schemaDicountLevel, effectivePrice);
                                break;
                            // The schema's A, B and C prices are copied to the item, and Price1 is
                            // passed through
                            // Item_GetEffectivePrice_In_QuantityDiscount_Processing. The line
                            // shows ItemDiscount_X only when the price comes back unchanged;
                            // otherwise it takes the returned source.
                            case Core.Shared.Enumerations.SchemaDicountLevel.Level1:
                                transactionItem.Item.PriceDiscountA = schemaDiscountModel.Price1A;
                                transactionItem.Item.PriceDiscountB = schemaDiscountModel.Price1B;
                                transactionItem.Item.PriceDiscountC = schemaDiscountModel.Price1C;
                                effectivePrice = Item_GetEffectivePrice_In_QuantityDiscount_Processing(transactionItem, schemaDiscountModel.Price1);
                                tmpPrice = effectivePrice.Item1;
                                if (tmpPrice == schemaDiscountModel.Price1)
                                {
                                    transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                                }
                                else
                                {
                                    transactionItem.PriceSource = effectivePrice.Item2;
                                }
                                transactionItem.ChangeItemEffectivePrice(tmpPrice);
                                // The cache always records ItemDiscount_X, whatever source the
                                // line itself received above.
                                itemDiscountSchemaDictionary.Add(schemaDicountLevel, new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(tmpPrice, Core.Shared.Enumerations.PriceSource.ItemDiscount_X));
                                break;
                            // Same steps as Level1, using the Price2 set of schema prices.
                            case Core.Shared.Enumerations.SchemaDicountLevel.Level2:
                                transactionItem.Item.PriceDiscountA = schemaDiscountModel.Price2A;
                                transactionItem.Item.PriceDiscountB = schemaDiscountModel.Price2B;
                                transactionItem.Item.PriceDiscountC = schemaDiscountModel.Price2C;
                                effectivePrice = Item_GetEffectivePrice_In_QuantityDiscount_Processing(transactionItem, schemaDiscountModel.Price2);
                                tmpPrice = effectivePrice.Item1;
                                if (tmpPrice == schemaDiscountModel.Price2)
                                {
                                    transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                                }
                                else
                                {
                                    transactionItem.PriceSource = effectivePrice.Item2;
                                }
                                transactionItem.ChangeItemEffectivePrice(tmpPrice);
                                itemDiscountSchemaDictionary.Add(schemaDicountLevel, new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(tmpPrice, Core.Shared.Enumerations.PriceSource.ItemDiscount_X));
                                break;
                            // Same steps as Level1, using the Price3 set of schema prices.
                            case Core.Shared.Enumerations.SchemaDicountLevel.Level3:
                                transactionItem.Item.PriceDiscountA = schemaDiscountModel.Price3A;
                                transactionItem.Item.PriceDiscountB = schemaDiscountModel.Price3B;
                                transactionItem.Item.PriceDiscountC = schemaDiscountModel.Price3C;
                                effectivePrice = Item_GetEffectivePrice_In_QuantityDiscount_Processing(transactionItem, schemaDiscountModel.Price3);
                                tmpPrice = effectivePrice.Item1;
                                if (tmpPrice == schemaDiscountModel.Price3)
                                {
                                    transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                                }
                                else
                                {
                                    transactionItem.PriceSource = effectivePrice.Item2;
                                }
                                transactionItem.ChangeItemEffectivePrice(tmpPrice);
                                itemDiscountSchemaDictionary.Add(schemaDicountLevel, new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(tmpPrice, Core.Shared.Enumerations.PriceSource.ItemDiscount_X));
                                break;
                            // Same steps as Level1, using the Price4 set of schema prices.
                            case Core.Shared.Enumerations.SchemaDicountLevel.Level4:
                                transactionItem.Item.PriceDiscountA = schemaDiscountModel.Price4A;
                                transactionItem.Item.PriceDiscountB = schemaDiscountModel.Price4B;
                                transactionItem.Item.PriceDiscountC = schemaDiscountModel.Price4C;
                                effectivePrice = Item_GetEffectivePrice_In_QuantityDiscount_Processing(transactionItem, schemaDiscountModel.Price4);
                                tmpPrice = effectivePrice.Item1;
                                if (tmpPrice == schemaDiscountModel.Price4)
                                {
                                    transactionItem.PriceSource = Core.Shared.Enumerations.PriceSource.ItemDiscount_X;
                                }
                                else
                                {
                                    transactionItem.PriceSource = effectivePrice.Item2;
                                }
                                transactionItem.ChangeItemEffectivePrice(tmpPrice);
                                itemDiscountSchemaDictionary.Add(schemaDicountLevel, new Tuple<decimal, Core.Shared.Enumerations.PriceSource>(tmpPrice, Core.Shared.Enumerations.PriceSource.ItemDiscount_X));
                                break;
                            // Any other level changes no price, yet the line's level is still
                            // recorded below.
                            default:
                                break;
                        }
                        // Recording the level on every non-cached path lets the unit-line branch
                        // of Transaction_ApplyQuantityDiscountForSchema keep that level on the
                        // next call.
                        transactionItem.CurrentSchemaDicountLevel = schemaDicountLevel;
                    }
                }
            }
        }
        #endregion
    }
}
