/*
 * Holds shared string constants and static helpers. The helpers place a prefab at a parent's
 * origin, measure a mesh's world-space surface area and enclosed volume, and clamp or snap a value
 * to a limit.
 */
using UnityEngine;

public class TGStaticsAndTools : MonoBehaviour {

	//prefixos
	public static string AILERON_LEFT = "[AILERON_LEFT_X";
	public static string AILERON_RIGHT = "[AILERON_RIGHT_X";
	public static string ELEVATOR_LEFT = "[ELEVATOR_LEFT_X";
	public static string ELEVATOR_RIGHT = "[ELEVATOR_RIGHT_X";
	public static string RUDDER = "[RUDDER_X]";
	public static string SPOILER_LEFT = "[SPOILER_LEFT_X";
	public static string SPOILER_RIGHT = "[SPOILER_RIGHT_X";
	public static string FLAPS_RIGHT = "[FLAPS_RIGHT_X";
	public static string FLAPS_LEFT = "[FLAPS_LEFT_X";
	/// <summary>
	/// Every constant above that opens with a bracket starts with this single character, so a
	/// prefix test against it matches all of them.
	/// </summary>
	public static string MESH_REMOVE = "[";
	public static string ENGINE_LEFT = "[ENGINE_LEFT_X";
	public static string ENGINE_RIGHT= "[ENGINE_RIGHT_X";
	public static string ENGINE_CENTER = "[ENGINE]";
	public static string ENGINE_ROTOR_FRONT = "[ROTOR]";
	public static string ENGINE_ROTOR_BACK = "[ROTOR_TAIL";
	public static string HELICE_SCALE = "[HELICE_SCALE]";
	public static string PLANE_SCALE = "[PLANE_SCALE]";

	//WheelColliders
	public static string WHEEL_MAIN_LEFT = "[WHEEL_MAIN_LEFT";
	public static string WHEEL_MAIN_RIGHT = "[WHEEL_MAIN_RIGHT";
	public static string WHEEL_MAIN_FRONT = "[WHEEL_MAIN_FRONT";
	public static string WHEELS = "[WHEELS]";
	public static string WHEEL = "[WHEEL]";
	public static string GEAR_SUSP = "[GEAR_SUSP";
	public static string WHEEL_INC = "[GEAR_INC]";

	//ColliderAircraft
	public static string AIRCRAFT_COLLIDER = "[COLLIDER";
	public static string PIVOT_CENTER_OF_GRAVITY = "[PIVOT_CENTER_OF_GRAVITY";

	//Pivot da camera pilot
	public static string BONECENTRAL = "[BONECENTRAL";  //Bone pilot pivot
	public static string CAMERA_PILOT_HEAD = "[CAMERA_PILOT_HEAD";
	public static string CABINE = "CABINE";
	public static string CABINE_LOW = "CABINE_LOW";

	//Luzes
	public static string LIGHT_GREEN = "LIGHT_GREEN";
	public static string LIGHT_RED = "LIGHT_RED";
	public static string LIGHT_TRANSPONDER = "LIGHT_TRANSPONDER";
	public static string LIGHT_WHITE = "LIGHT_WHITE";
	public static string LIGHT_FAROL = "LIGHT_FAROL";
	public static string LIGHT_BLINK = "LIGHT_BLINK";


	//Cabine Central Commands
	public static string JOYSTICK_STICK = "JOYSTICK_STICK";
	public static string JOYSTICK_VOLANTE = "JOYSTICK_VOLANTE";
	public static string THROTTLE_LEVER = "THROTTLE_LEVER";
	public static string THROTTLE_BUTTON = "THROTTLE_BUTTON";
	public static string SPOILLER_LEVER = "SPOILLER_LEVER";
	public static string SPOILER_LEVER = "SPOILER_LEVER";
	public static string GEAR_LEVER = "GEAR_LEVER";
	public static string FLAPS_LEVER = "FLAPS_LEVER";
	public static string FLAPS_VERTICAL = "FLAPS_VERTICAL";

	//Plano
	public static string AIRPLANE = "AIRPLANE";
	public static string OPACITY = "OPACITY";
	public static string OPACITY_CARGO = "OPACITY_CARGO";
	public static string SHADOW = "SHADOW";
	public static string GLOW = "GLOW";
	public static string CABINE_OPACITY = "CABINE_OPACITY";
	public static string PROJECTION = "PROJECTION";
	public static string PROJECTION_FAROL = "PROJECTION_FAROL";
	public static string VOLUME_LIGHT = "VOLUMELIGHT";

	//TGWindow
	public static string PIVOT_WINDOW_LEFT = "WINDOW_LEFT";
	public static string PIVOT_WINDOW_RIGHT = "WINDOW_RIGHT";

	//TGAircraftAnimation
	public static string PILOT = "BONE_PILOT";

	//Funções usadas repetidamente
	public static GameObject InstantiateAtZero(GameObject prefab, Transform parent ) {
		// Parenting with worldPositionStays false, then zeroing the local position and rotation,
		// aligns the copy with the parent; its scale stays the prefab's.
		GameObject asset = (GameObject)GameObject.Instantiate (prefab);
		asset.transform.SetParent (parent,false);
		asset.transform.localPosition = Vector3.zero;
		asset.transform.localEulerAngles = Vector3.zero;
		return asset;
	}

	/// <summary>
	/// Moves each triangle's vertices to world space, so scale and rotation count, and sums Heron's
	/// formula per triangle. For sides 3, 4, 5: s = 6, 6*3*2*1 = 36, and the area is 6.
	/// </summary>
	public static float AreaOfAMesh(Mesh mesh, Transform t) {
		float area = 0;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;

		for (int i = 0;i < mesh.triangles.Length; i += 3) {
			//vertexos absolutos
			Vector3 pointTriangleA = t.TransformPoint(vertices[triangles[i]]);
			Vector3 pointTriangleB = t.TransformPoint(vertices[triangles[i + 1]]);
			Vector3 pointTriangleC = t.TransformPoint(vertices[triangles[i + 2]]);

			float distAB = Vector3.Distance(pointTriangleA, pointTriangleB);
			float distBC = Vector3.Distance(pointTriangleB, pointTriangleC);
			float distCA = Vector3.Distance(pointTriangleC, pointTriangleA);

			float s = (distAB + distBC + distCA) / 2;

			// Rounding on very thin triangles can make the product slightly negative; Max(0, ...)
			// keeps Sqrt from returning NaN.
			float areax = Mathf.Sqrt(Mathf.Max(0, s * (s - distAB) * (s - distBC) * (s - distCA)));
			area += areax;
		}
		return Mathf.Abs(area);
	}

	/// <summary>
	/// Sums the signed volume of the tetrahedron formed by the origin and each world-space
	/// triangle, which is the scalar triple product divided by 6. For a closed mesh, the parts
	/// outside cancel and the enclosed volume is left; Abs removes the sign set by the winding. An
	/// open mesh gives a result that depends on where the origin is.
	/// </summary>
	public static float VolumeOfMesh(Mesh mesh, Transform t) {
		float v321 = 0;
		float v231 = 0;
		float v312 = 0;
		float v132 = 0;
		float v213 = 0;
		float v123 = 0;
		float volume = 0;

		float sumVolume = 0;

		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;

		for (int i = 0; i < mesh.triangles.Length; i += 3) {
			Vector3 pointTriangleA = t.TransformPoint(vertices[triangles[i]]);
			Vector3 pointTriangleB = t.TransformPoint(vertices[triangles[i + 1]]);
			Vector3 pointTriangleC = t.TransformPoint(vertices[triangles[i + 2]]);
			
			v321 = pointTriangleC.x * pointTriangleB.y * pointTriangleA.z;
			v231 = pointTriangleB.x * pointTriangleC.y * pointTriangleA.z;
			v312 = pointTriangleC.x * pointTriangleA.y * pointTriangleB.z;
			v132 = pointTriangleA.x * pointTriangleC.y * pointTriangleB.z;
			v213 = pointTriangleB.x * pointTriangleA.y * pointTriangleC.z;
			v123 = pointTriangleA.x * pointTriangleB.y * pointTriangleC.z;
			// Example: A(1,0,0), B(0,1,0), C(0,0,1) make every product zero except v123 = 1, which
			// gives 1/6 for the unit corner tetrahedron.
			volume = (1.0f / 6.0f) * (-v321 + v231 + v312 - v132 - v213 + v123);
			sumVolume += volume;
		}
		return Mathf.Abs(sumVolume);
	}

	/// <summary>
	/// Bounds are inclusive and min is tested first, so min wins when min &gt; max. For example,
	/// min 5, max 3 and value 4 gives 5.
	/// </summary>
	public static float clamp(float value, float min, float max) {
		value = (value <= min) ? min : (value >= max) ? max : value;
		return value;
	}

	/// <summary>
	/// Returns limit when value is within two steps of it, which stops a value that moves by speed
	/// from overshooting forever. For example, value 0.95, limit 1 and speed 0.1 gives 1.
	/// </summary>
	public static float snap(float value, float limit, float speed) {
		return (Mathf.Abs(value - limit) < 2 * speed) ? limit : value;
	}
}
