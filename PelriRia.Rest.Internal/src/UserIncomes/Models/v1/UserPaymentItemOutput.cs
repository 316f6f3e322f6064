/*
 * One payment made to a recipient, with its type and group and the transaction it belongs to. It
 * also holds total and net amounts in Currency, payment, creation and period-start dates, and
 * cancel and error flags.
 */
using System;

namespace PelriRia.Rest.Internal.UserIncomes.Models.v1
{
    public class UserPaymentItemOutput
    {
        public int RecipientId { get; set; }

        public UserPaymentTypeOutput PaymentType { get; set; }

        public UserPaymentGroupOutput PaymentGroup { get; set; }

        public int TransactionId { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal NetAmount { get; set; }

        public DateTime PaymentDate { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime PeriodBegin { get; set; }

        public bool IsCanceled { get; set; }

        public string Currency { get; set; }

        public bool IsError { get; set; }

        public int Id { get; set; }
    }
}
