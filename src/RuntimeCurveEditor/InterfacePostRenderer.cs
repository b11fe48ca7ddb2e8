/*
 * Declares one callback, OnPostRendererPipeline, for work tied to the post-render stage.
 */
namespace RuntimeCurveEditor
{
    public interface InterfacePostRenderer
    {
        void OnPostRendererPipeline();
    }
}
