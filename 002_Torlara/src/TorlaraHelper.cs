// SKELETON: signatures only; issue 8 writes the behaviour.
namespace Torlara
{
    public class TorlaraHelper
    {
        public static TorlaraHelper Instance { get; } = new TorlaraHelper();
        public void Create(string gameId, int mode) { }
        public void QuitGame() { }
    }
}
