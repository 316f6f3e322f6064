/*
 * Renames tables and moves rows from TOld to TNew through a transformer, deleting the old table by
 * default.
 */
namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{
    public interface ISqliteSchemaMigrationManager
    {
        void RenameTable(string name, string newName);

        void MigrateData<TNew, TOld>(IEntityTransformer<TNew, TOld> transformer, bool deleteOldTable = true)
            where TNew : class
            where TOld : class;
    }
}
