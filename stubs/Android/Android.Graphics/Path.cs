// Stand-in of Android.Graphics.Path (Mono.Android): the circles added to it, used as a clip by Canvas.
using System.Collections.Generic;

namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        readonly List<(float x, float y, float r)> circles = new List<(float, float, float)>();

        public void AddCircle(float x, float y, float radius, Direction dir) => circles.Add((x, y, radius));

        internal bool Contains(float x, float y) => circles.Exists(c => (x - c.x) * (x - c.x) + (y - c.y) * (y - c.y) <= c.r * c.r);

        public sealed class Direction : Java.Lang.Object
        {
            Direction() { }
            public static Direction Ccw { get; } = new Direction();
            public static Direction Cw { get; } = new Direction();
        }
    }
}
