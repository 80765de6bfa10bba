/*
 * Tests two ad-surface components. RendererAdReshaper holds an object's local scale to a set
 * ratio. TorlaraAdDisplayProxy passes its inspector flag to the AdDisplay on the same object, and
 * its Enable and Disable turn the renderer on and off.
 */
using Torlara.Engine.AdRenderers;
using Torlara.Runtime.Display;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Torlara's ad surfaces: the display behind its proxy, and the reshaper keeping an ad's proportions.</summary>
    public class TorlaraAdDisplayTests : Scene
    {
        [Fact]
        public void ReshaperKeepsTheProportions()
        {
            Transform parent = new GameObject("Board").transform;
            RendererAdReshaper reshaper = Add<RendererAdReshaper>();
            reshaper.transform.parent = parent;

            // (1,1,1) breaks the ratio 2:1:1, so it is rebuilt from z.
            reshaper.SetProportions(new Vector3(2f, 1f, 1f));
            Assert.Equal(new Vector3(2f, 1f, 1f), reshaper.transform.localScale);

            // Setting x to 4 and running a frame rebuilds y and z from x at the 2:1:1 ratio, 4 / 2
            // = 2, giving (4, 2, 2). The reshaper keeps the same parent.
            reshaper.transform.localScale = new Vector3(4f, 1f, 1f);
            Engine.Frame();
            Assert.Equal(new Vector3(4f, 2f, 2f), reshaper.transform.localScale);
            Assert.Same(parent, reshaper.transform.parent);
        }

        [Fact]
        public void ProxyHandsItsFlagAndCallsToTheDisplay()
        {
            GameObject board = new GameObject("AdBoard");
            // The board stays inactive while the proxy's flag is set, so the proxy wakes with the
            // flag already in place.
            board.SetActive(false);
            MeshRenderer renderer = board.AddComponent<MeshRenderer>();
            TorlaraAdDisplayProxy proxy = board.AddComponent<TorlaraAdDisplayProxy>();
            Set(proxy, "visibleOnlyOnAdLoad", true);
            board.SetActive(true);

            Assert.True(board.GetComponent<AdDisplay>().VisibleOnlyOnAdLoad);
            // With the flag on, the renderer starts disabled; Enable and Disable then turn it on
            // and off.
            Assert.False(renderer.enabled);
            proxy.Enable();
            Assert.True(renderer.enabled);
            proxy.Disable();
            Assert.False(renderer.enabled);
        }
    }
}
