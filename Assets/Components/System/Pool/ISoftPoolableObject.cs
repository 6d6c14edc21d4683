namespace Assets.Components.System.Pool {
    /// <summary>
    /// A pooled effect that a soft-limit pool can cut short when too many are active: hurried,
    /// ended quickly, or removed at once.
    /// </summary>
    public interface ISoftPoolableObject : IPoolableObject {
        void HurryAnimation();
        void EndAnimationQuickly();
        void RemoveImmediately();
    }
}
