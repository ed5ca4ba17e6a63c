/*
 * Interprets BulletML actions as iterator coroutines that Bullet.Update advances one step each
 * frame. RunAction works through an action's children in order. Nested actions and repeats run
 * inline and pass their statuses up, so a wait deep inside them pauses the whole chain.
 * changeDirection, changeSpeed and accel start separate tasks on the bullet, and the action goes
 * on without waiting for them. A fire makes a new Bullet with its own action tasks and hands it to
 * the Fired callback. FireData is shared by the nested calls within one chain and carries the last
 * fired direction and speed, which is what sequence values build on.
 */
using System.Collections.Generic;

namespace BulletMLLib
{
    /// <summary>
    /// Runs the nodes of a pattern for a bullet. Each task yields once a frame: Continue while it
    /// waits for the next frame, Stop when the bullet vanished; it ends when its node is done.
    /// args[0] is $1 for the formulas inside.
    /// </summary>
    public static class BulletMLTask
    {
        public static IEnumerable<ERunStatus> RunAction(Bullet bullet, BulletMLNode action, float[] args, FireData fireData)
        {
            ActionRefNode actionRef = action as ActionRefNode;
            if (actionRef != null)
            {
                // The param values are worked out with the caller's args, then become the new
                // args, so $1 inside the referenced action is the reference's first param.
                args = GetParams(actionRef, args);
                action = actionRef.ReferencedActionNode;
            }
            foreach (BulletMLNode node in action.ChildNodes)
            {
                switch (node.Name)
                {
                    case ENodeName.repeat:
                        // The count is worked out once and cut down to a whole number: 2.7 runs
                        // twice, and zero or less runs nothing.
                        int times = (int)node.GetChild(ENodeName.times).GetValue(args);
                        // An inline action is used before an actionRef when the repeat has both.
                        BulletMLNode repeated = node.GetChild(ENodeName.action) ?? node.GetChild(ENodeName.actionRef);
                        for (int i = 0; i < times; i++)
                        {
                            // Every pass shares the same fireData, so sequence values keep adding
                            // up across passes: a sequence direction of 10 fired in three passes
                            // gives aim+10, aim+20, aim+30.
                            foreach (ERunStatus status in RunAction(bullet, repeated, args, fireData))
                            { yield return status; }
                        }
                        break;
                    case ENodeName.action:
                    case ENodeName.actionRef:
                        foreach (ERunStatus status in RunAction(bullet, node, args, fireData))
                        { yield return status; }
                        break;
                    case ENodeName.fire:
                    case ENodeName.fireRef:
                        // Firing does not yield, so several fires with no wait between them all
                        // happen in the same frame.
                        Fire(bullet, (FireNode)node, args, fireData);
                        break;
                    case ENodeName.wait:
                        // A wait of n yields n Continues, one for each frame; a value below 1 does
                        // not pause at all.
                        int frames = (int)node.GetValue(args);
                        for (int i = 0; i < frames; i++)
                        { yield return ERunStatus.Continue; }
                        break;
                    case ENodeName.changeDirection:
                        // Bullet.Update reads tasks.Count again on every pass of its loop, so a
                        // task added here takes its first step in the same frame.
                        bullet.AddTask(ChangeDirection(bullet, node, args));
                        break;
                    case ENodeName.changeSpeed:
                        bullet.AddTask(ChangeSpeed(bullet, node, args));
                        break;
                    case ENodeName.accel:
                        bullet.AddTask(Accel(bullet, node, args));
                        break;
                    case ENodeName.vanish:
                        // Bullet.Update clears every task of the bullet when it sees Stop, so the
                        // yield break only ends this iterator.
                        yield return ERunStatus.Stop;
                        yield break;
                }
            }
        }

        /// <summary>
        /// The values of a reference's param children: the $1, $2 ... of what it names.
        /// </summary>
        private static float[] GetParams(BulletMLNode refNode, float[] args)
        {
            // Only param children count, in document order; their position gives them their $
            // number.
            List<float> values = new List<float>();
            foreach (BulletMLNode child in refNode.ChildNodes)
            {
                if (child.Name == ENodeName.param)
                {
                    values.Add(child.GetValue(args));
                }
            }
            return values.ToArray();
        }

        private static void Fire(Bullet bullet, FireNode fire, float[] args, FireData fireData)
        {
            FireRefNode fireRef = fire as FireRefNode;
            if (fireRef != null)
            {
                // A fireRef swaps its params in as new args, just as an actionRef does in
                // RunAction.
                args = GetParams(fireRef, args);
                fire = fireRef.ReferencedFireNode;
            }
            BulletNode bulletNode = fire.BulletDescriptionNode;
            // An inline bullet sees the fire's args; a bulletRef gets its own params, worked out
            // with the fire's args.
            float[] bulletArgs = fire.GetChild(ENodeName.bullet) != null ? args : GetParams(fire.GetChild(ENodeName.bulletRef), args);

            // The fire's own direction and speed come first, then the bullet's.
            BulletMLNode direction = fire.GetChild(ENodeName.direction);
            // A direction on the fire itself is worked out with the fire's args; one taken from
            // the bullet uses the bullet's args instead.
            float[] directionArgs = args;
            if (direction == null)
            {
                direction = bulletNode.GetChild(ENodeName.direction);
                directionArgs = bulletArgs;
            }
            float dir = direction != null ? direction.GetValue(directionArgs) : 0f;
            BulletMLNode speed = fire.GetChild(ENodeName.speed);
            float[] speedArgs = args;
            if (speed == null)
            {
                speed = bulletNode.GetChild(ENodeName.speed);
                speedArgs = bulletArgs;
            }
            // With no speed on either the fire or the bullet, the shot flies at 1 a frame.
            float spd = speed != null ? speed.GetValue(speedArgs) : 1f;

            // Before the first fire, sequence builds on the aim and on speed 1.
            if (!fireData.speedInit)
            {
                fireData.srcDir = bullet.AimDirection();
                fireData.srcSpeed = 1f;
                fireData.speedInit = true;
            }
            // A missing direction is treated as aim, so a value of 0 fires straight at the target;
            // the default also covers aim and any other type.
            switch (direction != null ? direction.NodeType : ENodeType.aim)
            {
                case ENodeType.absolute: break;
                case ENodeType.relative: dir += bullet.Direction; break;
                case ENodeType.sequence: dir += fireData.srcDir; break;
                default: dir += bullet.AimDirection(); break;
            }
            // An absolute or missing speed type keeps the value as it is.
            switch (speed != null ? speed.NodeType : ENodeType.absolute)
            {
                case ENodeType.relative: spd += bullet.Speed; break;
                case ENodeType.sequence: spd += fireData.srcSpeed; break;
            }
            // The final values are stored so that the next sequence fire in this chain builds on
            // them.
            fireData.srcDir = dir;
            fireData.srcSpeed = spd;

            // The copy takes its position, pattern type, target and Fired from the source, but
            // starts with none of its tasks.
            Bullet shot = new Bullet(bullet);
            shot.Direction = dir;
            shot.Speed = spd;
            foreach (BulletMLNode child in bulletNode.ChildNodes)
            {
                if (child.Name == ENodeName.action || child.Name == ENodeName.actionRef)
                {
                    // Each action of the new bullet gets its own FireData, so its sequence values
                    // start over from its own aim.
                    shot.AddTask(RunAction(shot, child, bulletArgs, new FireData()));
                }
            }
            // The shot is not kept here; the Fired callback is the only place it goes, and
            // whatever runs it must call Update on it.
            bullet.Fired(shot);
        }

        private static IEnumerable<ERunStatus> ChangeDirection(Bullet bullet, BulletMLNode node, float[] args)
        {
            // The term is cut down to a whole number; a term of zero runs no frames, so nothing
            // changes.
            int term = (int)node.GetChild(ENodeName.term).GetValue(args);
            BulletMLNode direction = node.GetChild(ENodeName.direction);
            float step = direction.GetValue(args);
            // A sequence value is added unchanged every frame, for as many frames as the term
            // lasts.
            if (direction.NodeType != ENodeType.sequence)
            {
                if (direction.NodeType == ENodeType.absolute)
                { step -= bullet.Direction; }
                else if (direction.NodeType == ENodeType.aim)
                { step += bullet.AimDirection() - bullet.Direction; }
                // absolute and aim turn the shorter way round
                if (direction.NodeType != ENodeType.relative)
                { step = ((step % 360f) + 540f) % 360f - 180f; }
                // The aim is read once, at the start, so the turn does not follow a target that
                // moves during it. For example, going from 350 to an absolute 10 gives -340, which
                // becomes +20, or 2 a frame over a term of 10.
                step /= term;
            }
            for (int i = 0; i < term; i++)
            {
                // A relative value is split over the term without being normalised, so relative
                // 720 over 4 frames turns 180 each frame.
                bullet.Direction += step;
                yield return ERunStatus.Continue;
            }
        }

        private static IEnumerable<ERunStatus> ChangeSpeed(Bullet bullet, BulletMLNode node, float[] args)
        {
            int term = (int)node.GetChild(ENodeName.term).GetValue(args);
            // The step is based on the speed at the moment the change starts; changes to the speed
            // during the term are not taken into account.
            float step = GetStep(node.GetChild(ENodeName.speed), bullet.Speed, term, args);
            for (int i = 0; i < term; i++)
            {
                bullet.Speed += step;
                yield return ERunStatus.Continue;
            }
        }

        private static IEnumerable<ERunStatus> Accel(Bullet bullet, BulletMLNode node, float[] args)
        {
            int term = (int)node.GetChild(ENodeName.term).GetValue(args);
            BulletMLNode horizontal = node.GetChild(ENodeName.horizontal);
            BulletMLNode vertical = node.GetChild(ENodeName.vertical);
            // A missing horizontal or vertical child leaves that speed as it is.
            float stepH = horizontal != null ? GetStep(horizontal, bullet.HorizontalSpeed, term, args) : 0f;
            float stepV = vertical != null ? GetStep(vertical, bullet.VerticalSpeed, term, args) : 0f;
            for (int i = 0; i < term; i++)
            {
                bullet.HorizontalSpeed += stepH;
                bullet.VerticalSpeed += stepV;
                yield return ERunStatus.Continue;
            }
        }

        /// <summary>
        /// The change a frame: sequence adds the value each frame, relative spreads it over the
        /// term, absolute (the rest) reaches the value at the end of the term.
        /// </summary>
        private static float GetStep(BulletMLNode node, float current, int term, float[] args)
        {
            // For example, absolute 5 from speed 2 over a term of 3 gives 1 a frame, so the speed
            // is 5 at the end; relative 6 over 3 gives 2 a frame; sequence 0.5 adds 0.5 every
            // frame.
            float value = node.GetValue(args);
            switch (node.NodeType)
            {
                case ENodeType.sequence: return value;
                case ENodeType.relative: return value / term;
                default: return (value - current) / term;
            }
        }
    }
}
