// Stand-in for the cross-platform in-app purchase client (SA.CrossPlatform.InApp,
// SA.Foundation.Templates). It is a billing stand-in with no store behind it: it connects, knows no
// products, answers every payment unpaid (the observer gets a Failed transaction) and restores
// nothing. Only a test's own call to AnswerPaid makes it answer Purchased.
using System;
using UnityEngine;

namespace SA.Foundation.Templates
{
    public class SA_Result { }
}

namespace SA.CrossPlatform.InApp
{
    using SA.Foundation.Templates;

    public enum UM_TransactionState { Purchased, Restored, Deferred, Failed }

    public interface UM_iProduct
    {
        bool IsActive { get; }
        string Price { get; }
    }

    public interface UM_iTransaction
    {
        string ProductId { get; }
        UM_TransactionState State { get; }
    }

    public interface UM_iTransactionObserver
    {
        void OnTransactionUpdated(UM_iTransaction transaction);
        void OnRestoreTransactionsComplete(SA_Result result);
    }

    public interface UM_iInAppClient
    {
        bool IsConnected { get; }
        void Connect(Action<SA_Result> callback);
        void SetTransactionObserver(UM_iTransactionObserver observer);
        UM_iProduct GetProductById(string productId);
        void AddPayment(string productId);
        void FinishTransaction(UM_iTransaction transaction);
        void RestoreCompletedTransactions();
    }

    public class UM_Transaction : UM_iTransaction
    {
        public string ProductId { get; set; }
        public UM_TransactionState State { get; set; }
    }

    public class UM_OfflineClient : UM_iInAppClient
    {
        UM_iTransactionObserver observer;
        bool paid;

        public bool IsConnected { get; private set; }
        public void Connect(Action<SA_Result> callback)
        {
            IsConnected = true;
            callback(new SA_Result());
        }
        public void SetTransactionObserver(UM_iTransactionObserver transactionObserver) { observer = transactionObserver; }
        public UM_iProduct GetProductById(string productId) { return null; }

        public void AddPayment(string productId)
        {
            Engine.Print("store: payment for " + productId + (paid ? " paid" : " not paid"));
            if (observer != null)
                observer.OnTransactionUpdated(new UM_Transaction
                {
                    ProductId = productId,
                    State = paid ? UM_TransactionState.Purchased : UM_TransactionState.Failed
                });
        }
        public void FinishTransaction(UM_iTransaction transaction) { }
        public void RestoreCompletedTransactions()
        {
            if (observer != null) observer.OnRestoreTransactionsComplete(new SA_Result());
        }

        /// <summary>For tests only: makes the next payments answer Purchased.</summary>
        public void AnswerPaid(bool value) { paid = value; }
    }

    public static class UM_InAppService
    {
        public static readonly UM_OfflineClient Client = new UM_OfflineClient();
    }
}
