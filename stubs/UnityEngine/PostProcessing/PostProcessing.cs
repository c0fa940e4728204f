// Stand-in for Unity's post-processing stack (UnityEngine.PostProcessing): plain settings holders;
// nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public sealed class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public sealed class PostProcessingProfile : ScriptableObject
    {
        public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
        public VignetteModel vignette = new VignetteModel();
        public ColorGradingModel colorGrading = new ColorGradingModel();
    }

    public abstract class PostProcessingModel
    {
        public bool enabled;
    }

    public sealed class ChromaticAberrationModel : PostProcessingModel { }

    public sealed class VignetteModel : PostProcessingModel { }

    public sealed class ColorGradingModel : PostProcessingModel
    {
        public struct BasicSettings { public float postExposure; }
        public struct Settings { public BasicSettings basic; }
        public Settings settings { get; set; }
    }
}
