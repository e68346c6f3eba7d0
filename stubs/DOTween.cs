// Stand-in for DOTween (namespace DG.Tweening): only the AxisConstraint flags TowerControll names,
// which it sets on splineMove.lockRotation.
namespace DG.Tweening {

	[System.Flags]
	public enum AxisConstraint {
		None = 0,
		X = 1,
		Y = 2
	}
}
