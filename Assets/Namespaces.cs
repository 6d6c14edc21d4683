// Namespaces that files import with `using` but take nothing from; declared empty so the imports resolve.
namespace Assets.Components.Objects.PickupItems.Feathers { }
namespace Swordy.Sportsballs.Models { }
namespace Swordy.Sportsballs.Views { }
namespace Swordy.Sportsballs.Ball { }
namespace Swordy.Assets.InGame.Figments.Weapons { }
namespace Swordy.Assets.InGame.Figments.Equipment.Gauntlet { }
namespace Swordy.Core { }
namespace Swordy.UI.Transitions { }
namespace Swordy.Figments.Buttons { }
namespace Swordy.Ingame.A.ZoneManager { }
namespace Swordy.Assets.Assets.AnomalyDetection { }
namespace Assets.Components.Managers.Audio { }
namespace Extensions { }
