/*
 * Tests the character, crowd, ad and movie scripts: each test builds the objects a script reads,
 * steps frames or sends collision messages, then checks what the script wrote into Animator,
 * Animation, Rigidbody, VideoPlayer, renderer and ad-request state.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class CharacterTests : EngineTest
{
    [Fact]
    public void IKPinsTheHandsAndPointsTheHead()
    {
        IKController ik = Make("Driver").AddComponent<IKController>();
        Animator animator = ik.gameObject.AddComponent<Animator>();
        ik.LeftHand = Make("Left", "Untagged", null, -1, 2).transform;
        ik.RightHand = Make("Right", "Untagged", null, 1, 2).transform;
        ik.Head = Make("Road", "Untagged", null, 0, 20).transform;
        // A non-identity hand rotation, so the IK rotation check cannot pass on a default value.
        ik.RightHand.rotation = Quaternion.Euler(0, 0, 90);
        Engine.Frame();
        foreach ((AvatarIKGoal goal, Transform hand) in new[] { (AvatarIKGoal.LeftHand, ik.LeftHand), (AvatarIKGoal.RightHand, ik.RightHand) })
        {
            // Each hand goal gets full position and rotation weight and exactly the hand
            // transform's position and rotation.
            Assert.Equal((1f, hand.position, 1f, hand.rotation), (animator.GetIKPositionWeight(goal), animator.GetIKPosition(goal), animator.GetIKRotationWeight(goal), animator.GetIKRotation(goal)));
        }
        // The look target is the Head transform's position, and the five recorded look-at weights
        // are 1, 1, 1, 1 and 0.
        Assert.Equal(new Vector3(0, 0, 20), animator.lookAtPosition);
        Assert.Equal(new[] { 1f, 1, 1, 1, 0 }, animator.lookAtWeight);
    }

    [Fact]
    public void TheDummyDriverLeansIntoATurnAndBack()
    {
        // The Animation sits on its own object tagged DriverAnim, apart from the turn script's
        // object.
        Animation driver = Make("Driver", "DriverAnim").AddComponent<Animation>();
        playturnanimdummydriver turns = Make("Turns").AddComponent<playturnanimdummydriver>();
        Engine.Frame();
        turns.Turnleft();
        Assert.True(driver.IsPlaying("turn left"));
        Assert.Equal(1, driver["turn left"].speed);
        // One second after a turn starts, the same clip's speed flips to -1, playing the lean
        // back.
        Engine.Run(1);
        Assert.Equal(-1, driver["turn left"].speed);
        turns.TurnRight();
        Assert.True(driver.IsPlaying("turn right"));
        Assert.Equal(1, driver["turn right"].speed);
        Engine.Run(1);
        Assert.Equal(-1, driver["turn right"].speed);
        // With IsCar set, a left turn plays the right-turn clip.
        turns.IsCar = true;
        turns.Turnleft();
        Assert.True(driver.IsPlaying("turn right"));
    }

    [Fact]
    public void ACrowdPersonAnimatesThenTurnsIntoARagdollWhenThePlayerHitsIt()
    {
        GameObject ragdoll = Make("Ragdoll");
        ragdoll.AddComponent<RagdollScript>();
        Rigidbody limb = Make("Limb", "Untagged", ragdoll).AddComponent<Rigidbody>();
        ragdoll.SetActive(false);
        CrowdController[] crowd = new CrowdController[3];
        for (int i = 0; i < 3; i++)
        {
            crowd[i] = Make("Person", "Untagged", null, 4, 6).AddComponent<CrowdController>();
            crowd[i].gameObject.AddComponent<Animator>();
            crowd[i].myCrowd = (Crowdtype)i;
            crowd[i].myRagd = ragdoll;
        }
        crowd[0].transform.rotation = Quaternion.Euler(0, 45, 0);
        Animator[] anim = System.Array.ConvertAll(crowd, c => c.GetComponent<Animator>());
        Engine.Frame();
        // Each crowd type sets its own animator values: a Bench float in 0..1, Dancing in 0..2
        // with its bool, or Idle fixed at 2 with its bool.
        Assert.InRange(anim[0].GetFloat("Bench"), 0, 1);
        Assert.True(anim[1].GetBool("DancingBool"));
        Assert.InRange(anim[1].GetFloat("Dancing"), 0, 2);
        Assert.True(anim[2].GetBool("IdleBool"));
        Assert.Equal(2, anim[2].GetFloat("Idle"));
        // A hit from a Vehicle-tagged object spawns no ragdoll.
        crowd[0].gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Car", "Vehicle")));
        Assert.Null(GameObject.Find("Ragdoll(Clone)"));
        // A Player-tagged hit spawns a ragdoll copy and destroys the person, whose component then
        // compares equal to null.
        crowd[0].gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Player", "Player")));
        GameObject fallen = GameObject.Find("Ragdoll(Clone)");
        Assert.True(crowd[0] == null);
        // The copy takes the person's position (4, 0, 6) and its 45-degree turn about Y.
        Assert.Equal((new Vector3(4, 0, 6), Quaternion.Euler(0, 45, 0)), (fallen.transform.position, fallen.transform.rotation));
        Rigidbody fallenLimb = fallen.GetComponentInChildren<Rigidbody>();
        // The copy's limb stays physical for just under a second and is kinematic by 1.1 s, while
        // the inactive template's limb keeps isKinematic false.
        Engine.Run(0.9f);
        Assert.False(fallenLimb.isKinematic);
        Engine.Run(0.2f);
        Assert.True(fallenLimb.isKinematic);
        Assert.False(limb.isKinematic);
    }

    [Fact]
    public void AdButtonsAskTheAdsManagerForTheirAds()
    {
        ADSTEST test = Make("Ads").AddComponent<ADSTEST>();
        AdsScript ads = test.gameObject.AddComponent<AdsScript>();
        test.banner();
        test.intertial();
        test.unityads();
        ads.ShowBanner();
        Assert.True(AdsManager.bannerShown);
        ads.DestroyBanner();
        Assert.False(AdsManager.bannerShown);
        ads.ShowInterstitial();
        ads.ShowUnityAd();
        ads.ShowVungleAd();
        ads.ShowPriorityAd();
        // Each button and AdsScript method appends its request names in call order, nine in all,
        // and the banner flag follows ShowBanner and DestroyBanner.
        Assert.Equal(new[] { "AdmobBanner", "AdmobInterstitial", "UnityAd", "AdmobBanner", "DestroyAdmobBanner", "AdmobInterstitial", "UnityAd", "VungleAd", "PriorityAd" }, AdsManager.asked);
    }

    [Fact]
    public void TheMoviePlaysWithItsMaterialAndStops()
    {
        PlayMovieOnGaze movie = Make("Screen").AddComponent<PlayMovieOnGaze>();
        MeshRenderer screen = movie.gameObject.AddComponent<MeshRenderer>();
        VideoPlayer player = movie.gameObject.AddComponent<VideoPlayer>();
        movie.fileName = "intro.mp4";
        movie.playedVideoMat = new Material();
        movie.stoppedVideoMat = screen.material = new Material();
        Engine.Frame();
        movie.Play();
        Assert.True(player.isPlaying);
        Assert.Equal("intro.mp4", player.url);
        // Assert.Same checks that the renderer holds the very material instance given, not an
        // equal copy.
        Assert.Same(movie.playedVideoMat, screen.material);
        movie.Stop();
        Assert.False(player.isPlaying);
        Assert.Same(movie.stoppedVideoMat, screen.material);
    }
}
