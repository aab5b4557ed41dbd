/*
 * Declares the two properties an object needs to be pooled: a Used flag for whether it is handed
 * out and an integer Index.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Localization;
using FlatRedBall.Utilities;
using FlatRedBall.Instructions;
using FlatRedBall.Input;
using FlatRedBall.AI.Pathfinding;

namespace Reactions
{
    public interface IPoolable
    {
        bool Used { get; set; }
        int Index { get; set; }
    }
}
