/*
 * Factory for IAdNetwork services that reports "nulladnetwork" as its null identifier and
 * initialises a network after lookup when it supports IAdNetworkInit.
 */
#region Using

using WelbeVel.Common.Impl;

#endregion

namespace WelbeVel.Ads.Api
{

    public class AdNetworkFactory : DefaultFactoryBase<IAdNetwork>, IAdNetworkFactory
    {

        #region Constructor

        public AdNetworkFactory()
        {
            _nullNetwork = typeof(NullAdNetwork).Name.ToLower();
        }

        #endregion

        #region Private Fields

        private string _nullNetwork;

        #endregion

        #region Override Methods

        public override string GetNullIdentifier()
        {
            return _nullNetwork;
        }

        /// <summary>
        /// Only description reaches the base lookup, and parameters go to Init. A null result, or a
        /// network without IAdNetworkInit, is returned without an Init call.
        /// </summary>
        public override IAdNetwork GetService(string description, params object[] parameters)
        {
            IAdNetwork reference = base.GetService(description);
            
            //INIT NETWORK WITH PARAMETERS IF INIT IS IMPLEMENTED
            var adNetworkInit = reference as IAdNetworkInit;
            if(adNetworkInit != null)
                adNetworkInit.Init(parameters);
            
            return reference;
        }

        #endregion

    }

}
