/*
 * Spine texture wrap modes: MirroredRepeat, ClampToEdge and Repeat.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}
}
