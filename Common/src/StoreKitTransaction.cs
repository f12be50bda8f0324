/*
 * Holds one in-app purchase transaction: product and transaction ids, a base64 receipt, a quantity
 * and a state that starts at Null before any StoreKit state is set. ToString prints every field
 * except the receipt.
 */
using System;

namespace Common
{
    //交易状态
    public enum StoreKitTransactionState
    {
        /// <summary>
        /// Null sits at -1, so Purchasing keeps 0 and the other states count 1 to 3.
        /// </summary>
        Null = -1,
        Purchasing,             // 正在进行交易.
        Purchased,              // 已经购买（需要交付内容）.
        Failed,                 // 交易由于失败或用户取消而失败.
        Restored,               // 交易已完成，产品已经之前购买.
    }

    public class StoreKitTransaction
    {
        public override string ToString()
        {
            return string.Format("<StoreKitTransaction> ID: {0}, quantity: {1}, transactionIdentifier: {2}, transactionState: {3}",
                productIdentifier, quantity, transactionIdentifier, transactionState);
        }

        public String productIdentifier = "";                // 产品 id.
        public String transactionIdentifier = "";            // 交易 id.
        public String base64EncodedTransactionReceipt = "";  // 交易凭证，用于向服务器验证凭证是否真实有效
        public Int32 quantity = 0;                           // 产品数量.
        public StoreKitTransactionState transactionState = StoreKitTransactionState.Null; // 交易状态.
    }
}
