public class myModifier {
	public int modifierCount;
	public bool active; // chosen for this round
}
