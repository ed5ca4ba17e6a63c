using System;
using System.Collections.Generic;
using UnityEngine;

namespace BulletMLLib
{
    /// <summary>
    /// A bullet of a running pattern, or the pattern's source, which runs the top actions.
    /// Positions are BulletML units on the world's axes (x right, y up); speeds are BulletML units
    /// per frame; directions are BulletML degrees, clockwise.
    /// </summary>
    public class Bullet
    {
        public float X;
        public float Y;
        public float Direction;
        public float Speed;

        /// <summary>
        /// The speeds that accel sets, along direction 90 (horizontal) and 180 (vertical).
        /// </summary>
        public float HorizontalSpeed;
        public float VerticalSpeed;

        private EPatternType PatternType { get; set; }

        /// <summary>
        /// Where aim points; a fired bullet shares its source's target and Fired.
        /// </summary>
        private PositionDelegate Target { get; set; }

        /// <summary>
        /// Called with every new bullet, so that the game can give it a body.
        /// </summary>
        public Action<Bullet> Fired { get; private set; }

        private List<IEnumerator<ERunStatus>> tasks = new List<IEnumerator<ERunStatus>>();

        /// <summary>
        /// Starts a pattern: this bullet stands for the source and runs every action labelled top*.
        /// </summary>
        public Bullet(BulletMLNode pattern, float x, float y, PositionDelegate target, Action<Bullet> fired)
        {
            X = x;
            Y = y;
            PatternType = pattern.PatternType;
            Target = target;
            Fired = fired;
            foreach (BulletMLNode node in pattern.ChildNodes)
            {
                if (node.Name == ENodeName.action && node.Label != null && node.Label.StartsWith("top"))
                {
                    AddTask(BulletMLTask.RunAction(this, node, new float[0], new FireData()));
                }
            }
        }

        public Bullet(Bullet source)
        {
            X = source.X;
            Y = source.Y;
            PatternType = source.PatternType;
            Target = source.Target;
            Fired = source.Fired;
        }

        public void AddTask(IEnumerable<ERunStatus> task)
        {
            tasks.Add(task.GetEnumerator());
        }

        /// <summary>
        /// One frame: runs each action up to its next wait, then moves. Continue while actions are
        /// left, End when none is (the bullet flies on), Stop when it vanished.
        /// </summary>
        public ERunStatus Update()
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                if (!tasks[i].MoveNext())
                {
                    tasks.RemoveAt(i--);
                }
                else if (tasks[i].Current == ERunStatus.Stop)
                {
                    tasks.Clear();
                    return ERunStatus.Stop;
                }
            }
            Vector2 move = DirectionToVector(Direction);
            Vector2 horizontal = DirectionToVector(90f);
            Vector2 vertical = DirectionToVector(180f);
            X += move.x * Speed + horizontal.x * HorizontalSpeed + vertical.x * VerticalSpeed;
            Y += move.y * Speed + horizontal.y * HorizontalSpeed + vertical.y * VerticalSpeed;
            return tasks.Count == 0 ? ERunStatus.End : ERunStatus.Continue;
        }

        public float AimDirection()
        {
            Vector2 target = Target();
            return VectorToDirection(target.x - X, target.y - Y);
        }

        // A horizontal pattern (the side-scroller's) turns BulletML's frame so that 0 points along
        // -x, toward the player on the left, and 90 up; vertical and none keep BulletML's 0 = up
        // (+y) and 90 = right, so 180 fires down the screen as in a vertical shooter.
        public Vector2 DirectionToVector(float degrees)
        {
            double radians = degrees * Math.PI / 180.0;
            float sin = (float)Math.Sin(radians);
            float cos = (float)Math.Cos(radians);
            return PatternType == EPatternType.horizontal ? new Vector2(-cos, sin) : new Vector2(sin, cos);
        }

        private float VectorToDirection(float x, float y)
        {
            double radians = PatternType == EPatternType.horizontal ? Math.Atan2(y, -x) : Math.Atan2(x, y);
            return (float)(radians * 180.0 / Math.PI);
        }
    }
}
