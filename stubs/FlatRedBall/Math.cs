// Stand-in for the FlatRedBall engine (not the engine): its object lists and its shapes, which
// collide and bounce.
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace FlatRedBall.Math
{
    internal interface IManagedList
    {
        void Forget(PositionedObject positionedObject);
    }

    /// <summary>
    /// A two-way list: an object taken out of the managers also leaves every such list.
    /// </summary>
    public class PositionedObjectList<T> : IEnumerable<T>, IManagedList where T : PositionedObject
    {
        readonly List<T> mItems = new List<T>();

        public int Count
        {
            get { return mItems.Count; }
        }

        public T this[int index]
        {
            get { return mItems[index]; }
        }

        public void Add(T item)
        {
            mItems.Add(item);
            item.ListsBelongingTo.Add(this);
        }

        public void RemoveAt(int index)
        {
            Forget(mItems[index]);
        }

        void IManagedList.Forget(PositionedObject positionedObject)
        {
            Forget(positionedObject);
        }

        void Forget(PositionedObject positionedObject)
        {
            mItems.Remove((T)positionedObject);
            positionedObject.ListsBelongingTo.Remove(this);
        }

        public void Shift(float x, float y, float z)
        {
            foreach (T item in mItems)
                item.Position += new Vector3(x, y, z);
        }

        public IEnumerator<T> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
    }
}

namespace FlatRedBall.Math.Geometry
{
    public class AxisAlignedRectangle : PositionedObject
    {
        public float ScaleX = 1;
        public float ScaleY = 1;

        public bool IsPointInside(ref Vector3 point)
        {
            return System.Math.Abs(point.X - X) <= ScaleX && System.Math.Abs(point.Y - Y) <= ScaleY;
        }
    }

    public class Circle : PositionedObject
    {
        public float Radius = 1;
        public float RadiusVelocity;
        public bool Visible = true;

        protected override void OwnActivity(float seconds)
        {
            Radius += RadiusVelocity * seconds;
        }

        public bool CollideAgainst(Circle circle)
        {
            ForceUpdateDependencies();
            circle.ForceUpdateDependencies();
            return Vector2.Distance(new Vector2(X, Y), new Vector2(circle.X, circle.Y)) <= Radius + circle.Radius;
        }

        /// <summary>
        /// A circle past an edge of the rectangle is moved back inside, with its top parent, and
        /// that parent's velocity is turned back inwards.
        /// </summary>
        public void KeepThisInsideOfBounce(AxisAlignedRectangle rectangle)
        {
            ForceUpdateDependencies();
            Vector3 inside = new Vector3(
                MathHelper.Clamp(X, rectangle.X - rectangle.ScaleX + Radius, rectangle.X + rectangle.ScaleX - Radius),
                MathHelper.Clamp(Y, rectangle.Y - rectangle.ScaleY + Radius, rectangle.Y + rectangle.ScaleY - Radius), Z);
            Vector3 push = inside - Position;
            if (push.X != 0)
                Bounce(new Vector3(System.Math.Sign(push.X), 0, 0), push, 1);
            if (push.Y != 0)
                Bounce(new Vector3(0, System.Math.Sign(push.Y), 0), push, 1);
        }

        /// <summary>
        /// Moves the top parent by push and reflects its velocity off the unit normal when it
        /// heads against it.
        /// </summary>
        internal void Bounce(Vector3 normal, Vector3 push, float elasticity)
        {
            PositionedObject top = TopParent;
            top.Position += push;
            float against = Vector3.Dot(top.Velocity, normal);
            if (against < 0)
                top.Velocity -= (1 + elasticity) * against * normal;
            Position += push;
        }
    }

    /// <summary>
    /// A shape file: AxisAlignedRectangle elements with X, Y, ScaleX and ScaleY.
    /// </summary>
    public class ShapeCollection
    {
        internal List<AxisAlignedRectangle> AxisAlignedRectangles = new List<AxisAlignedRectangle>();

        public bool IsEmpty
        {
            get { return AxisAlignedRectangles.Count == 0; }
        }

        internal static ShapeCollection FromFile(string fileName)
        {
            ShapeCollection shapes = new ShapeCollection();
            foreach (XElement element in XDocument.Load(fileName).Root.Elements("AxisAlignedRectangle"))
            {
                shapes.AxisAlignedRectangles.Add(new AxisAlignedRectangle
                {
                    X = (float)element.Attribute("X"),
                    Y = (float)element.Attribute("Y"),
                    ScaleX = (float)element.Attribute("ScaleX"),
                    ScaleY = (float)element.Attribute("ScaleY"),
                });
            }
            return shapes;
        }

        public void RemoveFromManagers()
        {
            foreach (AxisAlignedRectangle rectangle in AxisAlignedRectangles)
                ShapeManager.Remove(rectangle);
        }

        /// <summary>
        /// Pushes the circle, with its top parent, out of each shape it overlaps and bounces it
        /// off. The shapes here never move, so the masses are not needed.
        /// </summary>
        public bool CollideAgainstBounce(Circle circle, float thisMass, float otherMass, float elasticity)
        {
            bool collided = false;
            circle.ForceUpdateDependencies();
            foreach (AxisAlignedRectangle rectangle in AxisAlignedRectangles)
            {
                Vector3 nearest = new Vector3(
                    MathHelper.Clamp(circle.X, rectangle.X - rectangle.ScaleX, rectangle.X + rectangle.ScaleX),
                    MathHelper.Clamp(circle.Y, rectangle.Y - rectangle.ScaleY, rectangle.Y + rectangle.ScaleY), circle.Z);
                Vector3 away = circle.Position - nearest;
                float distance = away.Length();
                if (distance >= circle.Radius)
                    continue;
                if (distance == 0)
                {
                    // The centre is inside: out through the nearest side.
                    float right = rectangle.X + rectangle.ScaleX - circle.X, left = circle.X - (rectangle.X - rectangle.ScaleX);
                    float top = rectangle.Y + rectangle.ScaleY - circle.Y, bottom = circle.Y - (rectangle.Y - rectangle.ScaleY);
                    float least = System.Math.Min(System.Math.Min(right, left), System.Math.Min(top, bottom));
                    away = least == right ? Vector3.UnitX : least == left ? -Vector3.UnitX : least == top ? Vector3.UnitY : -Vector3.UnitY;
                    distance = -least;
                }
                else
                {
                    away /= distance;
                }
                circle.Bounce(away, away * (circle.Radius - distance), elasticity);
                collided = true;
            }
            return collided;
        }
    }

    public static class ShapeManager
    {
        public static AxisAlignedRectangle AddAxisAlignedRectangle()
        {
            AxisAlignedRectangle rectangle = new AxisAlignedRectangle();
            Managers.Add(rectangle);
            return rectangle;
        }

        public static void AddCircle(Circle circle) { Managers.Add(circle); }
        /// <summary>
        /// The layer argument is ignored here, so the shape only joins the managed objects; in
        /// FlatRedBall it is also put on that layer and drawn there.
        /// </summary>
        public static void AddToLayer(PositionedObject shape, FlatRedBall.Graphics.Layer layer) { Managers.Add(shape); }
        public static void Remove(PositionedObject shape) { Managers.Remove(shape); }
    }
}
