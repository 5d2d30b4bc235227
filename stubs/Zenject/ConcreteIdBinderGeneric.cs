// Replacement for Zenject's ConcreteIdBinderGeneric: what Bind<TContract>() returns (To, then the rest of the chain).
namespace Zenject
{
    public class ConcreteIdBinderGeneric<TContract> : ScopeConcreteIdArgConditionCopyNonLazyBinder
    {
        internal ConcreteIdBinderGeneric(DiContainer container, BindInfo bindInfo) : base(container, bindInfo)
        {
        }

        /// <summary>Requests for <typeparamref name="TContract"/> get a <typeparamref name="TConcrete"/>.</summary>
        public ScopeConcreteIdArgConditionCopyNonLazyBinder To<TConcrete>() where TConcrete : TContract
        {
            BindInfo.ConcreteType = typeof(TConcrete);
            return this;
        }
    }
}
