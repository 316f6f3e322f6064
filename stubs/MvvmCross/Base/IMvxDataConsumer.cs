// Replacement of MvvmCross IMvxDataConsumer: a view that holds the item it shows.
namespace MvvmCross.Base
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
