/*
 * Overridable hooks: Initial returns true by default; UserLock and UserUnlock do nothing unless
 * overridden.
 */
namespace IXVEVO.Omen.Core.Background.Basic
{
    public abstract class BaseEntry
    {
        public virtual bool Initial()
        {
            return true;
        }

        public virtual void UserLock()
        {
        }

        public virtual void UserUnlock()
        {
        }
    }
}
