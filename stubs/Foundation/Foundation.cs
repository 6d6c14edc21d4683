// Stands in for Foundation (Unity3d-Foundation: data binding, tasks, service locator): the binding
// context a view model is handed to, the model interface, and the namespaces the game only imports.
using UnityEngine;

namespace Foundation.Databinding.Model
{
    public interface IObservableModel
    {
    }
}

namespace Foundation.Databinding.View
{
    /// <summary>
    /// Holds the model its view binds to.
    /// </summary>
    public class BindingContext : MonoBehaviour
    {
        public object DataInstance { get; set; }
    }
}

namespace Foundation.Tasks
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}

namespace Foundation.Locator
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
