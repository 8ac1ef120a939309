// Stand-in for GraphicsUtils of the engine's post-processing package, which no registry serves.

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        /// <summary>
        /// Destroys the object as Object.Destroy does, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
