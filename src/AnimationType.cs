/*
 * Eight states: idle or running, facing up, down, left or right.
 */
namespace MMP1_Norrevex {
	internal enum AnimationType {
		IdleUp,
		IdleDown,
		IdleLeft,
		IdleRight,
		RunUp,
		RunDown,
		RunLeft,
		RunRight
	}
}
