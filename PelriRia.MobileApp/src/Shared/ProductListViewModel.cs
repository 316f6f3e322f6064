/*
 * Holds the display state of one product list row: the product, its favorite and offline flags
 * with their dates, when it was last seen, and reading progress. The auto-properties do not raise
 * PropertyChanged; only an explicit call to OnPropertyChanged does.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Properties;

namespace PelriRia.MobileApp.Shared
{
    public class ProductListViewModel : INotifyPropertyChanged
    {
        public ProductModel Product { get; set; }

        public bool IsInFavorite { get; set; }
        public bool IsInOffline { get; set; }
        public DateTime? LastSeen { get; set; }
        public DateTime? Favorited { get; set; }
        public DateTime? Offlined { get; set; }
        /// <summary>
        /// Computed on every read from the product's extensions, so Product must be set before this
        /// is read.
        /// </summary>
        public bool IsAudiobook { get => Product.Extensions.HasMp3(); }
		public double Progress { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
