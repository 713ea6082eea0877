#if WINDOWS_STOREAPP
#endif

namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, skinnedmesh
	}
}
