/*
 * Declares the abstract base for one ad unit of a given AdsType: Init records the type, unit id
 * and owning Advertisement, and Show, Hide, Load and Destroy do nothing until a subclass overrides
 * them.
 */
namespace SolneDex.Advertisement
{
    using System.Collections;

    public abstract class AdsItem
    {
        protected AdsType _type;
        protected bool _isLoaded;
        protected string _id;
        protected Advertisement _ad;

        protected AdsItem()
        {
        }

        public virtual void Init(AdsType t, string id, Advertisement ad)
        {
            _type = t;
            _id = id;
            _ad = ad;
        }

        public AdsType GetAdsType()
        {
            return _type;
        }

        /// <summary>
        /// Reports the protected _isLoaded flag, which stays false unless a subclass sets it.
        /// </summary>
        public virtual bool IsLoaded()
        {
            return _isLoaded;
        }

        public virtual void Show(Hashtable args = null)
        {
        }
        public virtual void Hide()
        {
        }

        public virtual void Load()
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
