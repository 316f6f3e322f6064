/*
 * Maps an entity of one type into another type.
 */
namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{
    public interface IEntityTransformer<TNew, TOld>
    {
        TNew Transform(TOld entity);
    }
}
