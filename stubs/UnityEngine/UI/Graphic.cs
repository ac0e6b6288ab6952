// Engine stand-in (namespace UnityEngine.UI): the engine's own UI library; the game draws through UnityForms, so only the namespace is needed.
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
	}
}
