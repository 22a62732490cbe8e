/*
 * Switches the player between walking, driving a scene car, driving one of three colour cars,
 * riding a bike and riding a water board. It does this by turning player objects, joysticks,
 * cameras, canvases and on-screen buttons on and off. The show*Button methods store the nearby
 * pickup in vehicle or bike, and the entry handlers later read that field, so a show call must
 * come before the matching entry button works. The driving and its_car flags, together with
 * dynamic_car or dynamic_bike, choose which Update branch manages the exit buttons each frame.
 * Leaving a colour car or a bike leaves a dummy replica behind in dummy_obj, which duyoff or laser
 * later drops and destroys. The player, joystick, camera and quest targets come from the
 * dogsactive, flying and QuestManager components on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Every method reaches dogsactive, flying or QuestManager through GetComponent on this GameObject,
/// so all three must sit beside this component.
/// </summary>
public class Tranformation : MonoBehaviour 
{
    public GameObject btn_laser;
    public Canvas bike_canvas;
    public GameObject dummy_obj;
    public GameObject bike_prefeb;
    public GameObject bike_dummy;
    public Camera bike_cam;
    public GameObject in_colliders, out_colliders, tash_water;
    public Image board_in, board_out;
	public Image bike_in_btn,bike_out_btn;
	[Header("Bat Hero's Model")]
	public GameObject batHero;
	[Header("Bat as a Bird Model")]
	public GameObject batBird;
	public GameObject board;
	/// <summary>
	/// Becomes true once waterboard_in starts and false when watr_b_out is pressed.
	/// </summary>
	public bool board_status;
	public Image Fly,Walk,Drive,Drive_its,WalkFromDrive,WalkFromDrive_its;
	public Canvas flyingCtrlCanvas;
	public GameObject yellowpref,whitepref,redpref;
	[Space]
	public GameObject yellow_car,white_car,red_car;
	public GameObject yellowdummy,whitedummy,reddummy;
	public bool flying;
	public GameObject MainControl;
    public GameObject rccCanvas;
	public GameObject drivingCam;
	public GameObject[] flyingRobo;
	public GameObject[] Cameras;
	[Header("Flying Controls")]
	public GameObject flyingButton;
	public GameObject flyingUpButton;
	public GameObject flyingDownButton;
	/// <summary>
	/// Looked up once in Start from the player active at that moment. It is not refreshed if
	/// dogsactive later reports a different active player.
	/// </summary>
	private GameObject particle;
	/// <summary>
	/// The pickup last passed to showDriveButton or showDriveButton_its. sitInVehicle drives it
	/// directly, while setin_its_vehicle and both exits read its name or position.
	/// </summary>
	private GameObject vehicle;
	/// <summary>
	/// Only assigned in sitInVehicle, so it keeps pointing at an earlier vehicle's arrow until
	/// another regular car is entered.
	/// </summary>
	private GameObject arrow;
	private bool driving;
	/// <summary>
	/// bike is the scene pickup. dynamic_bike is a fresh copy made on entry and destroyed on exit.
	/// dynamic_car is one of the three preplaced colour cars and is reused, not copied.
	/// </summary>
	private GameObject bike,dynamic_bike,dynamic_car;
	/// <summary>
	/// its_car is true from setin_its_vehicle until getOutOfVehicle_its and routes Update to the
	/// colour-car branch.
	/// </summary>
	public bool on_board_touch_status, its_car;
    public bool swim;


    void Start () 
	{
        swim = false;
        its_car = false;
        on_board_touch_status = false;
        bike_cam.gameObject.SetActive(false);
        bike_canvas.gameObject.SetActive(false);
        board_status = false;
		// The active player must have a child named "par". Transform.Find returns null otherwise,
		// and reading .gameObject then throws.
		particle=GetComponent<dogsactive>().getActivePlayer().transform.Find("par").gameObject;
        board_in.gameObject.SetActive(true);
		board_out.gameObject.SetActive(false);
        Walk.gameObject.SetActive(false);
        flyingCtrlCanvas.gameObject.SetActive(false);
        rccCanvas.gameObject.SetActive(false);
        Fly.gameObject.SetActive(true);
	}

	void Update () 
	{
        // While driving a colour car, exit buttons only appear below speed 10, so the player cannot
        // leave a moving vehicle; above that, both drive and exit buttons stay hidden.
        if (driving && its_car && dynamic_car) 
        {
            btn_laser.gameObject.SetActive(false);
            board_in.gameObject.SetActive(false);
            if (dynamic_car.GetComponent<RCC_CarControllerV3>().speed < 10) 
            {
                GetComponent<flying> ().btn_flyin.gameObject.SetActive (false);
                Drive.gameObject.SetActive(false);
                Drive_its.gameObject.SetActive(false);
                WalkFromDrive_its.gameObject.SetActive(true);
            } 
            else 
            {
                Drive.gameObject.SetActive(false);
				WalkFromDrive_its.gameObject.SetActive(false);
            }
        }

        // Plain scene car branch. It needs vehicle to be set, and it steps aside when a bike copy
        // exists so the bike branch below handles that case.
        if (driving && !its_car && !dynamic_bike) 
		{
            btn_laser.gameObject.SetActive(false);
			board_in.gameObject.SetActive(false);
			// Same 10-unit speed threshold as the colour-car branch, but it shows WalkFromDrive so
			// the press reaches getOutOfVehicle instead of getOutOfVehicle_its.
			if (vehicle.GetComponent<RCC_CarControllerV3>().speed < 10) 
			{
                Drive.gameObject.SetActive(false);
                Drive_its.gameObject.SetActive(false);
                WalkFromDrive.gameObject.SetActive(true);
				GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
			} 
			else 
			{
                Drive.gameObject.SetActive(false);
				WalkFromDrive.gameObject.SetActive(false);
			}
		}
		// Bike branch. It reads speed from BikeControl rather than the car controller and swaps
		// bike_in_btn and bike_out_btn instead of the car buttons.
		if (driving && dynamic_bike) 
		{
            btn_laser.gameObject.SetActive(false);
            board_in.gameObject.SetActive(false);
			if (dynamic_bike.GetComponent<BikeControl> ().speed < 10) 
			{
                Drive.gameObject.SetActive(false);
                Drive_its.gameObject.SetActive(false);
                bike_in_btn.gameObject.SetActive(false);
				bike_out_btn.gameObject.SetActive (true);
				GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
			} 
			else 
			{
				bike_in_btn.gameObject.SetActive(false);
				bike_out_btn.gameObject.SetActive(false);
			}
		}


	}

	/// <summary>
	/// Drives the stored scene object itself: it turns on its car controller, moves the camera onto
	/// it and hides the walker's controls.
	/// </summary>
	public void sitInVehicle()
	{
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().SetActive(false);
        flyingButton.SetActive(false);
		flyingUpButton.SetActive(false);
		flyingDownButton.SetActive(false);
		WalkFromDrive.gameObject.SetActive(true);
        WalkFromDrive_its.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);
		board_in.gameObject.SetActive(false);
        rccCanvas.gameObject.SetActive(true);
		vehicle.GetComponent<RCC_CarControllerV3>().enabled=true;
		// Frees every rigidbody axis so the car can move. getOutOfVehicle only disables the
		// controller and leaves the constraints as set here.
		vehicle.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
        try
        {
            // Transform.FindChild returns null when there is no "Pointer" child. The resulting
            // exception is caught and printed, so entering still completes for such vehicles.
            vehicle.transform.FindChild("Pointer").gameObject.SetActive(false);
        }
        catch (Exception e){ print(e); }

		if (!GetComponent<QuestManager>().lastQuest) 
		{
			// Unlike the Pointer lookup, this is not guarded: a vehicle without an "ArrowObject"
			// child throws here when the quest is not the last one.
			arrow = vehicle.transform.FindChild ("ArrowObject").gameObject;
			if (GetComponent<QuestManager> ().TargetPoint && arrow) {
				arrow.gameObject.SetActive(true);
				arrow.GetComponent<arrow> ().target = GetComponent<QuestManager> ().TargetPoint.transform;
			}
		}
		// For a car mission the arrow is first pointed at TargetPoint above and then, half a
		// second later, at successTargetPoint via changeArrowDelay.
		if (GetComponent<QuestManager> ().carMission && arrow) {
			print ("change car arrow");
			arrow.gameObject.SetActive(true);
			StartCoroutine (changeArrowDelay(GetComponent<QuestManager> ().successTargetPoint.transform));
		}
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);
		drivingCam.GetComponent<VehicleCamera>().target=vehicle.transform;
        drivingCam.gameObject.SetActive(true);
		MainControl.SetActive(false);
		driving = true;
	}

	/// <summary>
	/// Exit handler for colour cars. It reactivates germanshepherds directly rather than
	/// getActivePlayer, as getOutOfVehicle does.
	/// </summary>
	public void getOutOfVehicle_its()
	{
        btn_laser.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        its_car = false;
        driving = false;
        GetComponent<dogsactive>().germanshepherds.SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        rccCanvas.gameObject.SetActive(false);
        if (dynamic_car) 
        {
            dynamic_car.GetComponent<RCC_CarControllerV3>().enabled = false;
        }
        if (arrow) 
        {
            arrow.gameObject.SetActive(false);
        }

        if (dynamic_car)
        {
            // Places the player 5 units along x and z from the car while keeping the player's own
            // height. For example, a car at (100, 2, 40) gives (105, playerY, 45).
            GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(dynamic_car.transform.position.x + 5, GetComponent<dogsactive>().getActivePlayer().transform.position.y, dynamic_car.transform.position.z + 5);
        }
        
        // The colour is read from the pickup's name, not from dynamic_car. The checks run yellow,
        // then white, then red, so a name containing both "yellow" and "red" gets the yellow
        // dummy. If none matches, no dummy is made and dummy_obj keeps its previous object.
        if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
        {
            // The dummy takes the car's position but the rotation of the car's second child, so
            // each colour car needs at least two children.
            dummy_obj = Instantiate(yellowdummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
        {
            dummy_obj = Instantiate(whitedummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
        {
            dummy_obj = Instantiate(reddummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        // The driven car is parked far away at (500, -15, 500) rather than deactivated, so the
        // same scene object can be moved back under a new pickup in drive_its_car.
        dynamic_car.transform.position = new Vector3(500, -15, 500);
        // Removes the "Player" tag that drive_its_car gave the car.
        dynamic_car.tag = "Untagged";
      
        board_in.gameObject.SetActive(true);
        Fly.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
  		drivingCam.gameObject.SetActive(false);
  		MainControl.SetActive(true);
	}

	/// <summary>
	/// Exit handler for plain scene cars. The car stays where it stopped, and no dummy is spawned.
	/// </summary>
	public void getOutOfVehicle()
	{
        board_in.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        driving=false;
        GetComponent<dogsactive>().getActivePlayer().SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        btn_laser.gameObject.SetActive(true);
        if (vehicle) 
        {
            vehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
        }
        if (arrow) 
        {
            arrow.gameObject.SetActive(false);
        }

        if (vehicle) 
        {
            // Exit offset is +6 on x and +1 on z, keeping the player's height. A car at (10, 0,
            // 10) puts the player at (16, playerY, 11).
            GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(
                vehicle.transform.position.x + 6, GetComponent<dogsactive>().getActivePlayer().transform.position.y, vehicle.transform.position.z + 1);
        }
		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(true);
        rccCanvas.gameObject.SetActive(false);
        WalkFromDrive.gameObject.SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
		drivingCam.gameObject.SetActive(false);
		MainControl.SetActive(true);
        

        
    }
   


    /// <summary>
    /// Two seconds in, shows the "CamRot" child of the robot selected by gameplay.count, then hides
    /// it after two more seconds. That index must be within flyingRobo.
    /// </summary>
    IEnumerator successCam()
	{
		GameObject rotcam=flyingRobo[gameplay.count].transform.FindChild("CamRot").gameObject;
		yield return new WaitForSeconds(2f);
		rotcam.SetActive(true);
		yield return new WaitForSeconds(2f);
		rotcam.SetActive(false);
	}



	/// <summary>
	/// Reads the arrow field when the half second ends, not when the coroutine starts.
	/// </summary>
	IEnumerator changeArrowDelay(Transform newTarget){
		yield return new WaitForSeconds (0.5f);
		arrow.GetComponent<arrow> ().target=newTarget;
	}


	/// <summary>
	/// The parameter shares the field's name, so this.vehicle is needed to store it.
	/// </summary>
	public void showDriveButton(GameObject vehicle)
	{
		this.vehicle=vehicle;
		Drive.gameObject.SetActive(true);
		WalkFromDrive.gameObject.SetActive(false);
	}
    
    /// <summary>
    /// Same as showDriveButton, but it offers the colour-car entry button that leads to
    /// setin_its_vehicle.
    /// </summary>
    public void showDriveButton_its(GameObject vehicle)
    {
        
        
        this.vehicle = vehicle;
        Drive_its.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stores the pickup in bike, which sit_in_bike reads to place the new bike copy.
    /// </summary>
    public void show_bikeDriveButton(GameObject vehicle)
    {
        bike = vehicle;
        bike_in_btn.gameObject.SetActive(true);
		WalkFromDrive.gameObject.SetActive(false);
		bike_out_btn.gameObject.SetActive (false);

    }

    /// <summary>
    /// Hides the walker and then hands off to drive_its_car by colour. If the pickup's name
    /// contains none of "yellow", "white" or "red", no car is activated.
    /// </summary>
    public void setin_its_vehicle()
    {
        
        

        its_car = true;
        GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(true);
        Drive_its.gameObject.SetActive(false);
        board_in.gameObject.SetActive(false);

        if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
        {
            drive_its_car("yellow");
        }
        else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
        {
            drive_its_car("white");
        }
        else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
        {
            drive_its_car("red");
        }

    }


    /// <summary>
    /// Moves the matching preplaced car onto the pickup's pose, makes it the driven object and
    /// parks the pickup out of the way.
    /// </summary>
    void drive_its_car(string colour)
    {
        // Only the exact lower-case words passed by setin_its_vehicle match. Any other string
        // leaves dynamic_car at its previous value.
        if(colour == "yellow")
		{
			dynamic_car = yellow_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;
			
		}
		else if(colour=="red")
		{
			dynamic_car = red_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;
			
		}
		else if(colour=="white")
		{
			dynamic_car = white_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;
            
		}

		if (dynamic_car) 
		{
			dynamic_car.GetComponent<RCC_CarControllerV3>().enabled = true;
		}

        
        // Tagged "Player" while driven. getOutOfVehicle_its clears the tag again.
        dynamic_car.tag = "Player";
        
        vehicle.GetComponentInChildren<Renderer>().enabled = false;
        // The renderer is turned off, the pickup is moved to (0, 0, 50) and the renderer is turned
        // back on, so the net effect is only that the pickup leaves the spot the car now occupies.
        vehicle.transform.position = new Vector3(0, 0, 50);

        vehicle.GetComponentInChildren<Renderer>().enabled = true;
        Walk.gameObject.SetActive(false);
        Fly.gameObject.SetActive(false);
        
        rccCanvas.gameObject.SetActive(true);
        drivingCam.GetComponent<VehicleCamera>().target = dynamic_car.transform;
		drivingCam.SetActive(true);
		dynamic_car.gameObject.SetActive(true);
		MainControl.SetActive(false);
		driving = true;
    }

    /// <summary>
    /// Hides the entry button at once. The rest of the switch runs over time in waterboard_in.
    /// </summary>
    public void watr_b_in()
    {
        board_in.gameObject.SetActive(false);
        StartCoroutine(waterboard_in());
    }

    /// <summary>
    /// Disables touch zones 3 and 4, plays the stretch animation, and after 2 seconds swaps the
    /// walker for the spider rider at the same spot. board_out appears only 4 seconds after the
    /// press.
    /// </summary>
    public IEnumerator waterboard_in()
    {
        GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[4].Disable(false);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[3].Disable(false);
        board_status = true;
        particle.SetActive(true);
        GetComponent<dogsactive>().getActivePlayer().GetComponent<AttackTriggerC>().mainModel.GetComponent<Animator>().SetTrigger("stretch");
        yield return new WaitForSeconds(2f);
        // The position is copied before germanshepherds is deactivated on the next line, while the
        // active player can still be read.
        GetComponent<dogsactive>().spider.transform.position = GetComponent<dogsactive>().getActivePlayer().transform.position;
        GetComponent<dogsactive>().germanshepherds.SetActive(false);
        GetComponent<dogsactive>().spider.SetActive(true);
        GetComponent<dogsactive>().joysticks.SetActive(false);
        GetComponent<dogsactive>().spider_joystick.SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().target = GetComponent<dogsactive>().spider.transform;
        particle.SetActive(false);
        yield return new WaitForSeconds(2f);
        board_out.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the board as left and starts the 2-second swap back. The particle effect plays during
    /// that wait.
    /// </summary>
    public void watr_b_out()
    {
        GetComponent<dogsactive>().spider.transform.GetChild(0).gameObject.SetActive(true);
        board_status = false;
        board_out.gameObject.SetActive(false);
        StartCoroutine(waterboard_out());
        particle.SetActive(true);
    }

    /// <summary>
    /// Reverses waterboard_in: after 2 seconds it returns the walker to the rider's position,
    /// restores its joystick and camera target, and re-enables touch zones 3 and 4. board_in is
    /// shown again at 4 and at 6 seconds.
    /// </summary>
    public IEnumerator waterboard_out()
    {
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        GetComponent<dogsactive>().cfpp.SetActive(true);
        yield return new WaitForSeconds(2f);
        GetComponent<dogsactive>().germanshepherds.transform.position = GetComponent<dogsactive>().spider.transform.position;
        GetComponent<dogsactive>().germanshepherds.SetActive(true);
        GetComponent<dogsactive>().spider.SetActive(false);
        GetComponent<dogsactive>().joysticks.SetActive(true);
        GetComponent<dogsactive>().spider_joystick.SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().target = GetComponent<dogsactive>().germanshepherds.transform;
        particle.SetActive(false);
        GetComponent<dogsactive>().spider.transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[4].Enable(true);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[3].Enable(true);
        yield return new WaitForSeconds(2f);
        board_in.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        board_in.gameObject.SetActive(true);

    }

	/// <summary>
	/// Spawns a fresh bike from bike_prefeb at the pickup's pose, so each ride uses a new object,
	/// which bikeout destroys.
	/// </summary>
	public void sit_in_bike()
	{
        
		GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().SetActive(false);
		bike_out_btn.gameObject.SetActive (true);
		bike_in_btn.gameObject.SetActive(false);
		board_in.gameObject.SetActive(false);

		dynamic_bike = Instantiate (bike_prefeb, bike.transform.position, bike.transform.rotation);
        bike_canvas.gameObject.SetActive(true);


		bike.GetComponentInChildren<Renderer>().enabled = false;
		bike.transform.position = new Vector3(0, 0, 50);

		bike.GetComponentInChildren<Renderer>().enabled = true;

		Walk.gameObject.SetActive(false);
		Fly.gameObject.SetActive(false);
        bike_cam.GetComponent<BikeCamera>().target = dynamic_bike.transform;
        // The camera's rider target is the first child of the first child of the new bike, so the
        // prefab must have that hierarchy.
        bike_cam.GetComponent<BikeCamera>().BikerMan = dynamic_bike.transform.GetChild(0).transform.GetChild(0).transform;
        bike_cam.gameObject.SetActive(true);
        dynamic_bike.gameObject.SetActive(true);
		MainControl.SetActive(false);
		driving = true;
	}

	/// <summary>
	/// Mirrors sit_in_bike: it restores the walker and its controls, leaves a dummy bike and
	/// destroys the ridden copy.
	/// </summary>
	public void bikeout()
	{
        btn_laser.gameObject.SetActive(true);
        board_in.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        driving = false;
        GetComponent<dogsactive>().getActivePlayer().SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);

        if (dynamic_bike) 
		{
			dynamic_bike.GetComponent<BikeControl> ().enabled = false;
		}
		if (arrow) 
		{
			arrow.gameObject.SetActive(false);
		}

		if (dynamic_bike) 
		{
			// Uses the bike's height as well as its x and z. A bike at (20, 3, 20) puts the player
			// at (25, 3, 25), unlike the car exits, which keep the player's height.
			GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(
				dynamic_bike.transform.position.x + 5, dynamic_bike.transform.position.y, dynamic_bike.transform.position.z + 5);
		}
		// Reads dynamic_bike's second child for rotation, so it must run before the Destroy below.
		dummy_obj = Instantiate (bike_dummy, dynamic_bike.transform.position,dynamic_bike.transform.GetChild(1).transform.rotation);
		dummy_obj.GetComponent<BoxCollider> ().enabled = true;
		dummy_obj.GetComponent<Rigidbody> ().useGravity = true;
		// Destroy only removes the object at the end of the frame, so it is deactivated first to
		// disappear at once.
		dynamic_bike.SetActive (false);
		Destroy (dynamic_bike.gameObject);


        bike_canvas.gameObject.SetActive(false);
        Fly.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
		Drive.gameObject.SetActive(false);
		bike_out_btn.gameObject.SetActive (false);
		bike_cam.gameObject.SetActive(false);
		MainControl.SetActive(true);
	}

	/// <summary>
	/// Hides every entry and exit button. It does not clear vehicle or bike, so a later entry press
	/// still uses the last stored pickup.
	/// </summary>
	public void hideDriveButton()
	{
		Drive.gameObject.SetActive(false);
		WalkFromDrive.gameObject.SetActive(false);
        Drive_its.gameObject.SetActive(false);
		bike_in_btn.gameObject.SetActive (false);
		bike_out_btn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Moves only the player reported active by dogsactive. Other characters are left where they
	/// are.
	/// </summary>
	public void spawnWalkerAtPoint(Vector3 pos)
	{
		GetComponent<dogsactive>().getActivePlayer().transform.position=pos;
	}
		
	/// <summary>
	/// The coroutine captures dummy_obj during this call, so a newer dummy made later is not
	/// affected.
	/// </summary>
	public void duyoff()
	{
		StartCoroutine(dummyoff());
	}
	/// <summary>
	/// Gives the replica parked when it is called gravity after two seconds and removes it five
	/// seconds later; calling this twice with no new one in between destroys the same object twice.
	/// </summary>
	IEnumerator dummyoff()
	{
		GameObject dummy = dummy_obj;
		yield return new WaitForSeconds(2f);
		dummy.GetComponent<Rigidbody> ().useGravity = true;
		yield return new WaitForSeconds(5f);
		Destroy (dummy.gameObject);	
	}

	/// <summary>
	/// Does the same as duyoff, acting on the dummy that is current when called.
	/// </summary>
	public void laser()
	{
		StartCoroutine(laseron());
	}
	/// <summary>
	/// Same two-then-five-second gravity and removal as dummyoff, working on the replica parked
	/// when it is called.
	/// </summary>
	IEnumerator laseron()
	{
		GameObject dummy = dummy_obj;
		yield return new WaitForSeconds (2f);
		dummy.GetComponent<Rigidbody> ().useGravity = true;
		yield return new WaitForSeconds (5f);
		Destroy (dummy.gameObject);
	}

    public void BatTransfromation(){
	}

}
