/*
 * Spine blend modes, from normal (0) through screen (3).
 */
namespace Spine {
	public enum BlendMode { normal, additive, multiply, screen }
}
