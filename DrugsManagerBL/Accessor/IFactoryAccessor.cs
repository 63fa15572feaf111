/*
 * Contract for obtaining a Postgres data accessor, so callers can swap implementations.
 */
namespace DrugsManagerBL.Accessor
{
    public interface IFactoryAccessor
    {
        IPostgressAccessor GetPostgresAccessor();
    }

}
