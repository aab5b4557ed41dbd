// Stand-in for the FlatRedBall engine (not the engine): its positioned objects, sprites and
// cameras. It keeps and moves them and draws nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;
using FlatRedBall.Math;

namespace FlatRedBall
{
    public class PositionedObject
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public Vector3 Acceleration;
        internal Vector3 RelativePosition;
        internal Vector3 RelativeVelocity;
        internal Vector3 RelativeAcceleration;
        Vector3 mRotation, mRotationVelocity, mRelativeRotation, mRelativeRotationVelocity;

        public string Name;
        public float Drag;
        public InstructionList Instructions { get; } = new InstructionList();
        internal PositionedObject Parent { get; private set; }

        internal readonly List<PositionedObject> Children = new List<PositionedObject>();
        internal readonly List<IManagedList> ListsBelongingTo = new List<IManagedList>();
        internal bool IsManaged;

        public float X { get { return Position.X; } set { Position.X = value; } }
        public float Y { get { return Position.Y; } set { Position.Y = value; } }
        public float Z { get { return Position.Z; } set { Position.Z = value; } }
        public float XVelocity { get { return Velocity.X; } set { Velocity.X = value; } }
        public float YVelocity { get { return Velocity.Y; } set { Velocity.Y = value; } }
        public float ZVelocity { get { return Velocity.Z; } set { Velocity.Z = value; } }
        public float XAcceleration { get { return Acceleration.X; } set { Acceleration.X = value; } }
        public float YAcceleration { get { return Acceleration.Y; } set { Acceleration.Y = value; } }
        public float ZAcceleration { get { return Acceleration.Z; } set { Acceleration.Z = value; } }
        public float RotationX { get { return mRotation.X; } set { mRotation.X = value; } }
        public float RotationY { get { return mRotation.Y; } set { mRotation.Y = value; } }
        public float RotationZ { get { return mRotation.Z; } set { mRotation.Z = value; } }
        public float RotationXVelocity { get { return mRotationVelocity.X; } set { mRotationVelocity.X = value; } }
        public float RotationYVelocity { get { return mRotationVelocity.Y; } set { mRotationVelocity.Y = value; } }
        public float RotationZVelocity { get { return mRotationVelocity.Z; } set { mRotationVelocity.Z = value; } }
        public float RelativeX { get { return RelativePosition.X; } set { RelativePosition.X = value; } }
        public float RelativeY { get { return RelativePosition.Y; } set { RelativePosition.Y = value; } }
        public float RelativeZ { get { return RelativePosition.Z; } set { RelativePosition.Z = value; } }
        public float RelativeXVelocity { get { return RelativeVelocity.X; } set { RelativeVelocity.X = value; } }
        public float RelativeYVelocity { get { return RelativeVelocity.Y; } set { RelativeVelocity.Y = value; } }
        public float RelativeZVelocity { get { return RelativeVelocity.Z; } set { RelativeVelocity.Z = value; } }
        public float RelativeXAcceleration { get { return RelativeAcceleration.X; } set { RelativeAcceleration.X = value; } }
        public float RelativeYAcceleration { get { return RelativeAcceleration.Y; } set { RelativeAcceleration.Y = value; } }
        public float RelativeZAcceleration { get { return RelativeAcceleration.Z; } set { RelativeAcceleration.Z = value; } }
        public float RelativeRotationX { get { return mRelativeRotation.X; } set { mRelativeRotation.X = value; } }
        public float RelativeRotationY { get { return mRelativeRotation.Y; } set { mRelativeRotation.Y = value; } }
        public float RelativeRotationZ { get { return mRelativeRotation.Z; } set { mRelativeRotation.Z = value; } }
        public float RelativeRotationXVelocity { get { return mRelativeRotationVelocity.X; } set { mRelativeRotationVelocity.X = value; } }
        public float RelativeRotationYVelocity { get { return mRelativeRotationVelocity.Y; } set { mRelativeRotationVelocity.Y = value; } }
        public float RelativeRotationZVelocity { get { return mRelativeRotationVelocity.Z; } set { mRelativeRotationVelocity.Z = value; } }

        /// <summary>
        /// From then on this object follows the parent by its Relative values; changeRelative
        /// first sets those so that the object stays where it is.
        /// </summary>
        public void AttachTo(PositionedObject parent, bool changeRelative)
        {
            if (Parent != null)
                Parent.Children.Remove(this);
            Parent = parent;
            parent.Children.Add(this);
            if (changeRelative)
            {
                RelativePosition = Position - parent.Position;
                mRelativeRotation = mRotation - parent.mRotation;
            }
        }

        internal PositionedObject TopParent
        {
            get { return Parent == null ? this : Parent.TopParent; }
        }

        /// <summary>
        /// Moves a free object by its velocity, acceleration and drag, an attached one by its
        /// relative values.
        /// </summary>
        internal void TimedActivity(float seconds)
        {
            if (Parent == null)
            {
                Position += Velocity * seconds + Acceleration * (seconds * seconds / 2);
                Velocity += Acceleration * seconds;
                Velocity -= Velocity * Drag * seconds;
                mRotation += mRotationVelocity * seconds;
            }
            else
            {
                RelativePosition += RelativeVelocity * seconds;
                RelativeVelocity += RelativeAcceleration * seconds;
                mRelativeRotation += mRelativeRotationVelocity * seconds;
            }
            OwnActivity(seconds);
        }

        protected virtual void OwnActivity(float seconds) { }

        /// <summary>
        /// Places every attached object, all the way down, by its parent.
        /// </summary>
        internal void UpdateDependencies()
        {
            foreach (PositionedObject child in Children)
            {
                // A child's relative position is added as it stands, not turned by the parent's
                // rotation as FlatRedBall does. A rotated parent therefore carries its children as
                // if it had no rotation, and AttachTo's changeRelative likewise takes a plain
                // difference of positions.
                child.Position = Position + child.RelativePosition;
                child.mRotation = mRotation + child.mRelativeRotation;
                child.UpdateDependencies();
            }
        }

        /// <summary>
        /// Places this object by its parents now, so that a test for collision does not use
        /// last frame's place.
        /// </summary>
        internal void ForceUpdateDependencies()
        {
            if (Parent == null)
                return;
            Parent.ForceUpdateDependencies();
            Position = Parent.Position + RelativePosition;
            mRotation = Parent.mRotation + mRelativeRotation;
        }
    }

    public class Sprite : ColoredObject
    {
        public Microsoft.Xna.Framework.Graphics.Texture2D Texture;
        public float ScaleX = 1;
        public float ScaleY = 1;
        public float ScaleXVelocity;
        public float ScaleYVelocity;
        public ColorOperation ColorOperation;
        internal bool RemoveAtAlpha0;

        protected override void OwnActivity(float seconds)
        {
            ScaleX += ScaleXVelocity * seconds;
            ScaleY += ScaleYVelocity * seconds;
            base.OwnActivity(seconds);
        }
    }

    public class SpriteList : FlatRedBall.Math.PositionedObjectList<Sprite> { }

    /// <summary>
    /// A perspective camera looking down -Z at the window's aspect ratio; it works out what it
    /// sees and draws nothing.
    /// </summary>
    public class Camera : PositionedObject
    {
        public float FieldOfView = MathHelper.PiOver4;
        public bool Orthogonal;
        public List<Layer> Layers = new List<Layer> { new Layer() };
        float mAspectRatio;

        public Camera(string contentManagerName)
        {
            Z = 40;
            mAspectRatio = FlatRedBallServices.GraphicsDevice.Viewport.AspectRatio;
        }

        public Layer Layer
        {
            get { return Layers[0]; }
        }

        public Layer AddLayer()
        {
            Layer layer = new Layer();
            Layers.Add(layer);
            return layer;
        }

        /// <summary>
        /// Orthogonal is never read here, so these edges are always those of the perspective view.
        /// In FlatRedBall, an orthogonal camera takes its edges from its orthogonal width and
        /// height instead.
        /// </summary>
        float HalfHeightAt(float z)
        {
            return (float)System.Math.Tan(FieldOfView / 2) * (Z - z);
        }

        internal float UnitsPerPixelAt(float z)
        {
            return 2 * HalfHeightAt(z) / FlatRedBallServices.GraphicsDevice.Viewport.Height;
        }

        public float AbsoluteTopYEdgeAt(float z) { return Y + HalfHeightAt(z); }
        public float AbsoluteBottomYEdgeAt(float z) { return Y - HalfHeightAt(z); }
        public float AbsoluteRightXEdgeAt(float z) { return X + HalfHeightAt(z) * mAspectRatio; }
        public float AbsoluteLeftXEdgeAt(float z) { return X - HalfHeightAt(z) * mAspectRatio; }

        public bool IsSpriteInView(Sprite sprite)
        {
            return sprite.X + sprite.ScaleX > AbsoluteLeftXEdgeAt(sprite.Z) &&
                sprite.X - sprite.ScaleX < AbsoluteRightXEdgeAt(sprite.Z) &&
                sprite.Y + sprite.ScaleY > AbsoluteBottomYEdgeAt(sprite.Z) &&
                sprite.Y - sprite.ScaleY < AbsoluteTopYEdgeAt(sprite.Z);
        }
    }
}
