/*
 * Supplies the canvas build's Facebook game object by asking ComponentFactory for a
 * CanvasFacebookGameObject (AddNew if absent) and attaching a new CanvasFacebook only when none is
 * set.
 */
namespace Facebook.Unity.Canvas
{
    using UnityEngine;

    internal class CanvasFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override FacebookGameObject FBGameObject
        {
            get
            {
                CanvasFacebookGameObject canvasFBGameObject =
                    Facebook.Unity.ComponentFactory.GetComponent<CanvasFacebookGameObject>(Facebook.Unity.ComponentFactory.IfNotExist.AddNew);
                // Later reads keep the existing instance rather than replacing it.
                if (canvasFBGameObject.Facebook == null)
                {
                    canvasFBGameObject.Facebook = new CanvasFacebook();
                }

                return canvasFBGameObject;
            }
        }
    }
}
