// Stand-in for the FlatRedBall engine (not the engine): namespaces that the game names in its
// usings and takes nothing from. C# knows a namespace only by a type in it, so each holds one
// internal placeholder.
namespace FlatRedBall.AI.Pathfinding { internal class Placeholder { } }
namespace FlatRedBall.Audio { internal class Placeholder { } }
namespace FlatRedBall.Gui { internal class Placeholder { } }
namespace FlatRedBall.Graphics.Model { internal class Placeholder { } }
namespace FlatRedBall.IO { internal class Placeholder { } }
namespace FlatRedBall.Localization { internal class Placeholder { } }
namespace FlatRedBall.Math.Collision { internal class Placeholder { } }
namespace FlatRedBall.Math.Splines { internal class Placeholder { } }
namespace FlatRedBall.Math.Statistics { internal class Placeholder { } }
namespace FlatRedBall.Performance.Measurement { internal class Placeholder { } }
namespace FlatRedBall.Screens { internal class Placeholder { } }
namespace FlatRedBall.Utilities { internal class Placeholder { } }
