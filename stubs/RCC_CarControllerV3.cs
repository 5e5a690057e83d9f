// Stand-in for the vehicle controller asset's RCC_CarControllerV3: only canControl, whether the player
// can drive the bus.
public class RCC_CarControllerV3 : UnityEngine.MonoBehaviour {
	public bool canControl = true;
}
