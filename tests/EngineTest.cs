using UnityEngine;
using Xunit;

// The stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, with the ads asked for cleared.
public abstract class EngineTest
{
    protected EngineTest()
    {
        Debug.unityLogger.logEnabled = false;
        Engine.Reset();
        AdsManager.asked.Clear();
        AdsManager.bannerShown = false;
        UnityEngine.Advertisements.Advertisement.isShowing = false;
    }

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float z = 0)
    {
        return BusLevel.Make(name, tag, parent, x, z);
    }

    // A collider of an object with the tag, to send as a contact.
    protected static Collider Touch(string tag)
    {
        return Make(tag, tag).AddComponent<BoxCollider>();
    }
}
