namespace Assets.Components.System.Pool {
    /// <summary>
    /// A pool of effects that caps how many stay active.
    /// </summary>
    public interface ISoftLimitObjectsPool {
        ISoftPoolableObject Get();
        void RemoveAllActive();
    }
}
