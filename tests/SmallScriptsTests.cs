/*
 * Builds small components into a test scene with Scene, which sets their fields before they wake.
 * It then advances EngineLoop by frames or seconds and checks the resulting positions, rotations
 * or audio clips.
 */
using UnityEngine;
using Xunit;

public class SmallScriptsTests : EngineTest
{
    [Fact]
    public void RotSpinsSpeedDegreesASecond()
    {
        Rot rot = null;
        Scene(() => { rot = new GameObject("Wiatrak").AddComponent<Rot>(); rot.Speed = 90f; });
        EngineLoop.Run(1f);
        // 90 degrees a second for one second gives about 90, with 2 degrees of tolerance for frame
        // timing.
        Assert.InRange(rot.transform.eulerAngles.z, 88f, 92f);
    }

    [Fact]
    public void OgonTailFollowsItsHeadSegmentSpacingApart()
    {
        Transform head = null;
        Transform[] segments = new Transform[3];
        Scene(() =>
        {
            Ogon ogon = new GameObject("Ogon").AddComponent<Ogon>();
            head = new GameObject("Glowa").transform;
            for (int i = 0; i < 3; i++)
            {
                segments[i] = new GameObject("Seg" + i).transform;
                // Segments start one unit apart behind the head, at x = -1, -2 and -3.
                segments[i].position = new Vector3(-(i + 1), 0, 0);
            }
            ogon.head = head;
            ogon.segments = segments;
            ogon.segmentSpacing = 1f;
        });
        // The head moves 0.1 per frame for 240 frames, 24 units in all, so the tail has to follow
        // a long way.
        for (int f = 0; f < 240; f++)
        {
            head.position += new Vector3(0.1f, 0, 0);
            EngineLoop.Frame();
        }
        Assert.True(segments[0].position.x < head.position.x);
        Assert.InRange(head.position.x - segments[0].position.x, 0.5f, 2f);
        Assert.InRange(segments[0].position.x - segments[1].position.x, 0.5f, 1.5f);
        // The head moves along x only, so the first segment should end up unrotated.
        Assert.InRange(segments[0].eulerAngles.z, -1f, 1f);
    }

    [Fact]
    public void OgonOpozCatchesUpWithItsTarget()
    {
        OgonOpoz opoz = null;
        Transform target = null;
        Scene(() =>
        {
            opoz = new GameObject("Opoz").AddComponent<OgonOpoz>();
            target = new GameObject("Cel").transform;
            target.position = new Vector3(10, 5, 0);
            opoz.target = target;
        });
        EngineLoop.Run(0.2f);
        float early = Vector3.Distance(opoz.transform.position, target.position);
        // After 0.2 s it has moved but is still short of the target, which starts about 11.2 units
        // away.
        Assert.True(early > 1f && early < 11f);
        EngineLoop.Run(3f);
        Assert.True(Vector3.Distance(opoz.transform.position, target.position) < 0.1f);
    }

    [Fact]
    public void AudioManagerRotatesThroughThreeSourcesInTheOrderOneTwoZero()
    {
        AudioManager manager = null;
        Scene(() =>
        {
            manager = new GameObject("AudioManager").AddComponent<AudioManager>();
            manager.Prefab = EngineLoop.MakeAsset(() => new GameObject("Zrodlo", typeof(AudioSource)));
        });
        EngineLoop.Frame();
        AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        // Four clips into a three-source rotation of 1, 2, 0: clip 0 goes to source 1, clip 1 to
        // 2, clip 2 to 0, and clip 3 wraps back to 1, replacing clip 0.
        foreach (AudioClip c in clips) manager.Audio1S(c, 1f);
        Assert.Same(clips[3], manager.Audio1[1].GetComponent<AudioSource>().clip);
        Assert.Same(clips[1], manager.Audio1[2].GetComponent<AudioSource>().clip);
        Assert.Same(clips[2], manager.Audio1[0].GetComponent<AudioSource>().clip);
        // Source 3 exists but is never used by the rotation.
        Assert.Null(manager.Audio1[3].GetComponent<AudioSource>().clip);
        Assert.Equal(4, manager.transform.childCount / 4);
    }
}
