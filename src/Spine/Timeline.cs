/*
 * Spine timeline contract: apply to a skeleton from lastTime to time, with an events list and
 * alpha.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
