/*
 * SQLite.Net row of country flags and default cobranding; RegisterPopupConfig holds the register
 * popup as JSON text written by CountryConfigConverter, and Id is auto-incremented.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Entities
{
    public class CountryConfigEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string DefaultCobranding { get; set; }
        public bool FacebookAllowed { get; set; }
        public bool RegisterAllowed { get; set; }
        public bool InAppPurchaseAllowed { get; set; }
        public string RegisterPopupConfig { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
