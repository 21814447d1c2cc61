/*
 * Factory for IAdHandler services; its null identifier is the lower-cased NullAdHandler type name,
 * "nulladhandler". The lookup itself is inherited from DefaultFactoryBase.
 */
#region Using

using WelbeVel.Common.Impl;

#endregion

namespace WelbeVel.Ads.Api
{

    public class AdHandlerFactory : DefaultFactoryBase<IAdHandler>, IAdHandlerFactory
    {

        #region Constructor

        public AdHandlerFactory()
        {
            _nullAdHandler = typeof(NullAdHandler).Name.ToLower();
        }

        #endregion

        #region Private Fields

        private string _nullAdHandler;

        #endregion

        #region Override Methods

        public override string GetNullIdentifier()
        {
            return _nullAdHandler;
        }

        #endregion

    }

}
