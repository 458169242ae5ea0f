/*
 * Checks that a shattered block sets up its particle systems from the figure name given to Go, and
 * that it gives fewer particles while four earlier debris are still alive. The test builds blocks
 * in a fresh scene, reads each system's particle count, texture and material name, and runs frames
 * until the debris is gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps its scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DebrisTests
{
    [Fact]
    public void BlocksGetTheirTagsShardsAndFewerOnceFiveAreBroken()
    {
        Program.BuildScene();
        Debris green = Program.BuildBlock();
        green.Go("GreenFigure");
        ParticleSystem[] systems = Program.Systems(green);
        // Eight systems: the first four hold 3 particles and the last four hold 2, which makes 20
        // in all.
        Assert.Equal(new[] {3, 3, 3, 3, 2, 2, 2, 2}, systems.Select(s => s.particleCount));
        Assert.All(systems, s => Assert.Equal("GreenShatters", s.renderer.material.mainTexture.name));
        Assert.Equal(new[] {"Shards1", "Shards2", "Shards3", "Shards4", "Shards5", "Shards6", "Shards7", "Shards8"},
                     systems.Select(s => s.renderer.material.name));

        Debris unknown = Program.BuildBlock();
        unknown.Go("NoSuchFigure");
        // An unknown figure name falls back to the blue texture.
        Assert.All(Program.Systems(unknown), s => Assert.Equal("BlueShatters", s.renderer.material.mainTexture.name));

        Program.BuildBlock().Go();
        Program.BuildBlock().Go();
        Debris fifth = Program.BuildBlock();
        fifth.Go("RedFigure");
        // With four debris from earlier blocks still alive, the fifth block holds 8 particles in
        // total instead of 20.
        Assert.Equal(8, Program.Systems(fifth).Sum(s => s.particleCount));

        Program.RunFrames(3);
        Assert.Null(Object.FindObjectOfType(typeof(Debris)));
        Debris next = Program.BuildBlock();
        next.Go();
        // Three frames remove every debris object, so a new block is back to the full 20.
        Assert.Equal(20, Program.Systems(next).Sum(s => s.particleCount));
        Program.RunFrames(3);
    }
}
