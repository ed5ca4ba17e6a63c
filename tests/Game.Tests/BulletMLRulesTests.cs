/*
 * Checks the BulletML interpreter's rules on small patterns: aim, sequence and relative values,
 * repeat and wait timing, parameter and rank formulas, and refused references. Start hands
 * fired.Add as the fire callback, so fired holds every fired bullet in firing order, and each
 * Update advances one bullet by one frame.
 */
using System;
using System.Collections.Generic;
using BulletMLLib;
using UnityEngine;
using Xunit;

public class BulletMLRulesTests
{
    // Starts a horizontal pattern's top actions at (0, 0), the player at (playerX, playerY).
    static Bullet Start(string body, List<Bullet> fired, float playerX = -10f, float playerY = 0f)
    {
        BulletMLNode pattern = BulletMLNode.ReadXml("<bulletml type=\"horizontal\">" + body + "</bulletml>");
        return new Bullet(pattern, 0f, 0f, () => new Vector2(playerX, playerY), fired.Add);
    }

    [Fact]
    public void AimPointsAtThePlayer()
    {
        // With the player down and to the left at (-10, -10), the expected aim is -45 degrees.
        // After one frame at speed 1 the bullet should be at (-10, -10) / √200, about (-0.707,
        // -0.707).
        float x = -10f, y = -10f, direction = -45f;
        List<Bullet> fired = new List<Bullet>();
        Start("<action label=\"top\"><fire><direction type=\"aim\">0</direction><bullet/></fire></action>", fired, x, y).Update();
        Assert.Equal(direction, fired[0].Direction, 3);

        // speed 1 by default: one frame moves it one unit toward the player
        fired[0].Update();
        float distance = (float)Math.Sqrt(x * x + y * y);
        Assert.Equal(x / distance, fired[0].X, 3);
        Assert.Equal(y / distance, fired[0].Y, 3);
    }

    [Fact]
    public void SequenceAndRelativeBuildOnTheLastFire()
    {
        List<Bullet> fired = new List<Bullet>();
        Start("<action label=\"top\">"
            + "<fire><direction type=\"absolute\">30</direction><speed>1</speed><bullet/></fire>"
            + "<fire><direction type=\"sequence\">15</direction><speed type=\"sequence\">0.5</speed><bullet/></fire>"
            + "<fire><direction type=\"sequence\">15</direction><speed type=\"sequence\">0.5</speed><bulletRef label=\"b\"/></fire>"
            + "</action><bullet label=\"b\"><action>"
            + "<fire><direction type=\"relative\">20</direction><speed type=\"relative\">1</speed><bullet/></fire>"
            + "</action></bullet>", fired).Update();
        // The third bullet runs its own action on its first Update and fires the fourth bullet
        // relative to itself.
        fired[2].Update();

        // Directions: 30 absolute, then 30 + 15 = 45 and 45 + 15 = 60 by sequence, then 60 + 20 =
        // 80 relative to the third bullet. Speeds: 1, then 1.5 and 2 by sequence, then 2 + 1 = 3.
        Assert.Equal(new float[] { 30f, 45f, 60f, 80f }, fired.ConvertAll(b => b.Direction));
        Assert.Equal(new float[] { 1f, 1.5f, 2f, 3f }, fired.ConvertAll(b => b.Speed));
    }

    [Fact]
    public void RepeatAndWaitCountFrames()
    {
        List<Bullet> fired = new List<Bullet>();
        Bullet source = Start("<action label=\"top\"><repeat><times>3</times><action>"
            + "<fire><bullet/></fire><wait>4</wait></action></repeat></action>", fired);
        List<int> firedIn = new List<int>();
        int frame = 0;
        ERunStatus status;
        do
        {
            frame++;
            int before = fired.Count;
            status = source.Update();
            if (fired.Count > before) { firedIn.Add(frame); }
        }
        while (status == ERunStatus.Continue);

        // Each pass fires and then waits 4 frames, so bullets come out on frames 1, 5 and 9. The
        // last wait runs out on frame 13, where Update returns End.
        Assert.Equal(new[] { 1, 5, 9 }, firedIn);
        Assert.Equal(ERunStatus.End, status);
        Assert.Equal(13, frame);
    }

    [Fact]
    public void ParamsAndRankEnterFormulas()
    {
        // With rank 0.5 the actionRef gets $1 = 2 and $2 = 0.5 * 4 = 2. The fireRef then gets $1 =
        // 2 * 10 = 20 and $2 = 2 + 2 = 4, which become the direction and the speed.
        GameManager.GameDifficulty = () => 0.5f;
        List<Bullet> fired = new List<Bullet>();
        Start("<action label=\"top\"><actionRef label=\"a\"><param>2</param><param>$rank * 4</param></actionRef></action>"
            + "<action label=\"a\"><fireRef label=\"f\"><param>$1 * 10</param><param>$2 + $1</param></fireRef></action>"
            + "<fire label=\"f\"><direction type=\"absolute\">$1</direction><speed>$2</speed><bullet/></fire>", fired).Update();

        Assert.Equal(20f, fired[0].Direction);
        Assert.Equal(4f, fired[0].Speed);
    }

    [Theory]
    [InlineData("<actionRef label=\"x\"/>", "Couldn't find the action node \"x\"")]
    [InlineData("<fire><bulletRef label=\"x\"/></fire>", "Couldn't find the bullet node \"x\"")]
    [InlineData("<fireRef label=\"x\"/>", "Couldn't find the fire node \"x\"")]
    public void MissingReferenceIsRefused(string node, string message)
    {
        // A label that names no node is refused while the XML is read, before any bullet runs, and
        // the message names the kind of node and the label.
        NullReferenceException e = Assert.Throws<NullReferenceException>(
            () => BulletMLNode.ReadXml("<bulletml><action label=\"top\">" + node + "</action></bulletml>"));
        Assert.Equal(message, e.Message);
    }
}
