/*
 * Animates a cockpit control model from the aircraft's elevator and aileron inputs. Start records
 * the rest pose of the base and turn parts and sets their travel limits. From then on updateManche
 * runs every 0.05 s, smooths the inputs and offsets that rest pose. A STICK tilts the base on X
 * and rolls the turn part on Z by up to 15 degrees. A VOLANTE slides the base along Z and turns
 * the wheel on Z by up to 55 degrees.
 */
using UnityEngine;

public class JoystickCockpit : MonoBehaviour {

    public enum JoystickType { STICK, VOLANTE }
	public JoystickType joystickType;

	public Transform joystickBase;
	public float maxBase;
	public Transform joystickTurn;
	public float maxTurn;

	Vector3 firstBaseRotation;
	Vector3 firstTurnRotation;
	Vector3 firstBasePosition;
	Vector3 firstTurnPosition;

	Vector3 desloc;

	float axisAileron = 0;
	float axisElevator = 0;

	void Start () {
		
		// With turn parented under base, the turn part follows the base's tilt or slide.
		this.joystickTurn.parent = this.joystickBase;
		this.firstBaseRotation = this.joystickBase.localEulerAngles;
		this.firstTurnRotation = this.joystickTurn.localEulerAngles;
		this.firstBasePosition = this.joystickBase.localPosition;
		this.firstTurnPosition = this.joystickTurn.localPosition;

        if (this.joystickType == JoystickType.STICK)
        {
			this.maxBase = 15f;
			this.maxTurn = 15f;
		}else if(joystickType == JoystickType.VOLANTE){
			this.transform.parent = TGAircraft.aircraft.aircraftCreator.model;
			
			firstBasePosition = this.joystickBase.localPosition;
			// Holds Euler angles despite its name; the VOLANTE branch of updateManche applies it
			// as localEulerAngles.
			firstTurnPosition = this.joystickTurn.localEulerAngles;
			
			Vector3 distJoyBT = this.joystickBase.position - this.joystickTurn.position;
			distJoyBT = new Vector3(Mathf.Abs(distJoyBT.x),Mathf.Abs(distJoyBT.y),Mathf.Abs(distJoyBT.z));
			// Picks the axis with the largest base-to-turn gap, and ties fall to Z. Example: gaps
			// (0.1, 0.5, 0.2) choose Y, so maxBase = 0.5 / 2.5 = 0.2.
			int greatAxis = distJoyBT.x>distJoyBT.y && distJoyBT.x>distJoyBT.z?0:distJoyBT.y>distJoyBT.x && distJoyBT.y>distJoyBT.z?1:2;
			this.maxBase = greatAxis == 0 ? distJoyBT.x : greatAxis == 1 ? distJoyBT.y : distJoyBT.z;
			this.maxBase = this.maxBase/2.5f;
			// Moves the rest point back by half the travel, 0.1 for maxBase 0.2, so full input
			// spans both sides of the original spot.
			this.firstBasePosition.z = this.firstBasePosition.z + this.maxBase * -0.5f;

			this.maxTurn = 55f;
		}

        this.InvokeRepeating("updateManche", 0.05f, 0.05f);
	}

    void updateManche() {
        if (TGAircraft.aircraft == null) { return; }

        // At 60 fps, deltaTime*100 is about 1.7, which Mathf.Lerp clamps to 1, so the axis then
        // matches the input directly.
        axisElevator = Mathf.Lerp(axisElevator, TGAircraft.aircraft.airplaneController.inputElevator, Time.deltaTime * 100);
        axisAileron = Mathf.Lerp(axisAileron, TGAircraft.aircraft.airplaneController.inputAileron, Time.deltaTime * 100);


        if (this.joystickType == JoystickType.STICK)
        {

            //Elevator
            desloc = this.firstBaseRotation;
            desloc.x += axisElevator * this.maxBase;
            this.joystickBase.localEulerAngles = desloc;

            //Aileron
            desloc = this.firstTurnRotation;
            desloc.z += axisAileron * this.maxTurn;
            this.joystickTurn.localEulerAngles = desloc;

        }
        else if (joystickType == JoystickType.VOLANTE)
        {

            //Elevator
            desloc = this.firstBasePosition;
            // Elevator input 1 pushes the yoke maxBase along -Z from the shifted rest point.
            desloc.z = desloc.z - (this.maxBase * axisElevator);
            this.joystickBase.localPosition = desloc;

            //Aileron
            desloc = this.firstTurnPosition;
			// Aileron input 1 turns the wheel 55 degrees about Z.
			desloc.z = desloc.z + axisAileron * this.maxTurn;
            this.joystickTurn.localEulerAngles = desloc;

        }
    }
}
