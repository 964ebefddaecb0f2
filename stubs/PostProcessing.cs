// Stand-in for the post-processing stack's profile (the bloom settings that the scene fades
// change) and GraphicsUtils. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile
    {
        public BloomModel bloom = new BloomModel();
    }

    public class BloomModel
    {
        public struct BloomSettings
        {
            public float intensity;
            public float threshold;
        }

        public struct Settings
        {
            public BloomSettings bloom;
        }

        public Settings settings { get; set; }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
    }
}
