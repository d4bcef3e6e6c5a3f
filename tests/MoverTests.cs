/*
 * Checks scripts that move, turn or animate objects in a stage built by PlayWorld. Position and
 * angle are read after a fixed span of simulated time. Some scripts are built by Type and driven
 * through reflection, so one test covers several scripts that share field and method names. The
 * joystick test feeds touches through Touch and checks latching, the clamped reading and the
 * graphic's inset.
 */
using System;
using UnityEngine;
using Xunit;

public class MoverTests : PlayWorld
{
    [Theory]
    [InlineData(typeof(MoveForward), true, 5f)]
    [InlineData(typeof(MoveForward4Car), true, 5f)]
    [InlineData(typeof(MoveForward), false, 10f)]
    public void MoversDriveAlongTheirForwardAtTheMapRate(Type mover, bool onMap, float distance)
    {
        // Controller builds the map; its spdRate of 0.5 halves a mover's speed only when the mover
        // holds the map.
        ScrollMap map = Controller().GetComponent<ScrollMap>();
        map.spdRate = 0.5f;
        GameObject car = new GameObject("Car", mover);
        Component move = car.GetComponent(mover);
        mover.GetField("speed").SetValue(move, 10f);
        mover.GetField("map").SetValue(move, onMap ? map : null);
        // A yaw of 90 points forward along +x, so the distance shows up in x.
        car.transform.localEulerAngles = new Vector3(0, 90, 0);
        mover.GetMethod("StartMoving").Invoke(move, null);
        Seconds(1);
        // At 10 units per second one second gives 10, or 5 after the map's 0.5 rate.
        Assert.Equal(distance, car.transform.position.x, 3);
        // After StopMoving, a further second leaves x unchanged.
        mover.GetMethod("StopMoving").Invoke(move, null);
        Seconds(1);
        Assert.Equal(distance, car.transform.position.x, 3);
    }

    [Fact]
    public void CranesSwingAndBrokenOnesDropAndWrecksBobOrStayPut()
    {
        MoveCrane crane = Make<MoveCrane>("Crane");
        // The crane reaches 50 degrees at one second and about 50.5 at 2.6 seconds.
        Seconds(1);
        Assert.Equal(50f, crane.transform.eulerAngles.y, 1);
        Seconds(1.6f);
        Assert.Equal(50.5f, crane.transform.eulerAngles.y, 0);

        MoveCraneBD broken = Make<MoveCraneBD>("BrokenCrane", c => c.transform.position = new Vector3(3, 5, 0));
        // Within one frame the broken crane has dropped but not below y -35, and x is untouched.
        Frames(1);
        Assert.InRange(broken.transform.position.y, -35f, 0f);
        Assert.Equal(3f, broken.transform.position.x);

        MoveUpDown bob = Make<MoveUpDown>("Wreck");
        Seconds(0.3f);
        Assert.InRange(Math.Abs(bob.transform.position.y), 0.001f, 0.1f);

        // FixPosition pins y to yPos and leaves x and z.
        FixPosition fix = Make<FixPosition>("Fixed", f => { f.yPos = 2; f.transform.position = new Vector3(1, 9, 1); });
        Frames(1);
        Assert.Equal(new Vector3(1, 2, 1), fix.transform.position);
    }

    [Fact]
    public void CrashedObstacleSlidesAndSlowsOrIsThrownKeepingItsHeight()
    {
        CrashedObstacle slid = Make<CrashedObstacle>("Slid", c => c.transform.position = new Vector3(0, 1, 0));
        Frames(1);
        // With 0.1 second frames, speeds of 10, 9, 8, 7 and 6 move it 1 + 0.9 + 0.8 + 0.7 + 0.6 =
        // 4 and leave speed at 5.
        slid.Setting(Vector3.right, 10, 1);
        Frames(5, 0.1f);
        Assert.Equal(4f, slid.transform.position.x, 3);
        Assert.Equal(5f, slid.speed);

        CrashedObstacle thrown = Make<CrashedObstacle>("Thrown", c => c.gameObject.AddComponent<Rigidbody>().isKinematic = true);
        Frames(1);
        // Turning physics on clears isKinematic and enables gravity, yet after a second z is
        // expected between 1.5 and 2.5 with y still 0.
        thrown.PhysicsSetting(Vector3.forward, 100);
        Assert.True(thrown.rigidbody.useGravity && !thrown.rigidbody.isKinematic);
        Seconds(1);
        Assert.InRange(thrown.transform.position.z, 1.5f, 2.5f);
        Assert.Equal(0f, thrown.transform.position.y);
    }

    [Fact]
    public void EffectStopsAtStartThenReplaysNowAndThen()
    {
        RepeatEffect effect = Make<RepeatEffect>("Smoke", e => { e.gameObject.AddComponent<ParticleSystem>().Play(); Obj("Sparks", e.transform).AddComponent<ParticleSystem>().Play(); });
        Frames(1);
        // Both particle systems are stopped on the first frame, and all are playing again by 5.1
        // seconds.
        Assert.All(effect.GetComponentsInChildren<ParticleSystem>(), p => Assert.False(p.isPlaying));
        Seconds(5.1f);
        Assert.All(effect.GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.isPlaying));
    }

    [Theory]
    [InlineData(typeof(SmoothLookAtCs), 0.5f, 40f)]
    [InlineData(typeof(SmoothLookAtCs), -0.5f, 340f)]
    [InlineData(typeof(SmoothLookAtCs), 5f, 0f)]
    [InlineData(typeof(SmoothLookAtCsStage01), 10f, 20f)]
    [InlineData(typeof(SmoothLookAtCsStage01), -10f, 340f)]
    public void CamerasLookTowardTheTargetWithinTheirLimits(Type look, float targetX, float yaw)
    {
        GameObject cam = new GameObject("MainCam");
        // The camera stays inactive until target, damping and lockX are set, so its start-up sees
        // them.
        cam.SetActive(false);
        Component script = cam.AddComponent(look);
        Transform target = Obj("Target").transform;
        target.position = new Vector3(targetX, 0, 10);
        look.GetField("target").SetValue(script, target);
        look.GetField("damping").SetValue(script, 100f);
        look.GetField("lockX").SetValue(script, true);
        cam.SetActive(true);
        // Damping of 100 lets two frames settle the turn, and lockX holds pitch at 0; for
        // SmoothLookAtCs a target at x 5 gives a yaw of 0.
        Frames(2);
        Assert.Equal(yaw, cam.transform.localEulerAngles.y, 1);
        Assert.Equal(0f, cam.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void StageThreeCameraTurnsWithTheTarget()
    {
        Stage3Camera cam = Make<Stage3Camera>("MainCam");
        cam.target.position = new Vector3(1, 2, 0);
        Frames(3);
        // A target at (1, 2, 0) turns the camera to about 1.5 yaw and 357.8 pitch.
        Assert.Equal(1.5f, cam.transform.localEulerAngles.y, 1);
        Assert.Equal(357.8f, cam.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void JoystickLatchesATouchOnItsGraphicAndReadsItByRadius()
    {
        Joystick stick = Make<Joystick>("Joystick", j =>
        {
            j.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
            j.transform.position = new Vector3(0.1f, 0.1f, 0);
            j.radius = 50;
        });
        Frames(1);
        // A touch far outside the graphic is ignored.
        Touch(500, 500);
        Frames(1);
        Assert.False(stick.IsFingerDown());
        // A touch 100 pixels below is still outside; at y 122, 25 to the right of 178, the stick
        // latches and reads 25 / 50 radius = 0.5.
        Touch(178 + 25, 122 - 100);
        Frames(1);
        Assert.False(stick.IsFingerDown());
        Touch(178 + 25, 122);
        Frames(1);
        Assert.True(stick.IsFingerDown());
        Assert.Equal(0.5f, stick.position.x, 3);
        // A touch 200 to the left is clamped to -1, and the graphic moves, its inset read back as
        // (78, 72).
        Touch(178 - 200, 122);
        Frames(1);
        Assert.Equal(-1f, stick.position.x, 3);
        Assert.Equal(new Rect(78, 72, 100, 100), stick.GetComponent<GUITexture>().pixelInset);
        // With no touches the finger is released and position returns to zero.
        Input.touches.Clear();
        Frames(1);
        Assert.False(stick.IsFingerDown());
        Assert.Equal(Vector2.zero, stick.position);
        Touch(178, 150);
        Frames(1);
        Touch(178, 150, TouchPhase.Ended);
        Frames(1);
        // tapCount is expected to be 2 after the touch at (178, 150) moves and then ends.
        Assert.Equal(2, typeof(Joystick).GetField("tapCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(stick));
        Assert.False(stick.IsFingerDown());

        Application.LoadLevel("Stage02");
        Input.touches.Clear();
        Frames(1);
        // Stage02 holds two sticks, the right one half a screen over; a touch at x 690 and then
        // one at x 50 leave only the left stick latched.
        Joystick left = Stick(), right = Stick();
        right.transform.position = Vector3.right * 0.5f;
        Frames(1);
        Touch(690, 50);
        Frames(1);
        Touch(50, 50);
        Frames(1);
        Assert.True(left.IsFingerDown() && !right.IsFingerDown());
    }

    [Fact]
    public void AnimationPlayerPlaysAndTimesClipsByName()
    {
        GameObject model = Obj("Model");
        Animation animation = Obj("Mesh", model.transform).AddComponent<Animation>();
        animation.AddClip(new AnimationClip { length = 1.5f }, "Hero_Run");
        animation.AddClip(new AnimationClip { length = 0.4f }, "Hero_Jump");
        AnimationPlayer player = model.AddComponent<AnimationPlayer>();
        player.baseName = "Hero_";
        // Clip names are baseName plus the short name, and the second argument becomes the clip
        // speed.
        player.PlayByName("Run", 2f, 0.2f);
        Assert.True(animation.IsPlaying("Hero_Run"));
        Assert.Equal(2f, animation["Hero_Run"].speed);
        player.PlayInstantly("Jump", 0.5f);
        Assert.True(animation.IsPlaying("Hero_Jump"));
        Assert.Equal(0.5f, animation["Hero_Jump"].speed);
        Assert.Equal(1.5f, player.GetAnimationDuration("Run"));
        Assert.True(player.HasAnimation("Jump"));
        Assert.False(player.HasAnimation("Fly"));
        // An unknown name leaves the current clip playing.
        player.PlayByName("Fly");
        Assert.True(animation.IsPlaying("Hero_Jump"));
    }

    [Fact]
    public void SamplesEaseBackAndForthAndTheInfoLinkOpensTheAddressOncePerClick()
    {
        MoveSample move = Make<MoveSample>("Cube");
        RotateSample rotate = Make<RotateSample>("Cube2");
        // The cubes are sampled mid-ease; move reaches 2 at 1.1 seconds and returns to 0 at 2.1,
        // and rotation reaches 90 at 1.4.
        Seconds(0.35f);
        Assert.InRange(move.transform.position.x, 0f, 0.15f);
        Seconds(0.35f);
        Assert.InRange(rotate.transform.localEulerAngles.x, 340f, 359f);
        Seconds(0.4f);
        Assert.Equal(2f, move.transform.position.x, 3);
        Seconds(0.3f);
        Assert.Equal(90f, rotate.transform.localEulerAngles.x, 1);
        Seconds(0.7f);
        Assert.Equal(0f, move.transform.position.x, 3);

        Make<SampleInfo>("Info");
        Frames(1);
        Assert.True(Logged("GUILayout.Label iTween can spin"));
        // At each of two points the mouse is held for three frames, then released for three.
        foreach (Vector3 at in new[] { new Vector3(1270, 10, 0), new Vector3(700, 670, 0) })
        {
            Input.mousePosition = at;
            Input.mouseButtons[0] = true;
            Frames(3);
            Input.mouseButtons[0] = false;
            Frames(3);
        }
        // The link stands right of the 86-character label, in the third line from the top.
        Assert.Single(Debug.lines, line => line.StartsWith("Application.OpenURL"));
    }
}
