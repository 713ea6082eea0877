/*
 * Spine texture loader contract: Load fills an AtlasPage from a path, and Unload takes the texture
 * as an object.
 */
namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
