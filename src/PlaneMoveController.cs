/*
 * Flies a plane each frame by moving its root transform and banking a child body transform.
 * LateUpdate runs only once loading is over and while the plane is not dead. It first checks
 * whether the plane has left a horizontal radius around a center point or climbed above 4000,
 * warns, and after 10 seconds out of range puts it back at the stored start pose. It then calls
 * android_controller, which turns, rolls, moves and updates speed and uplift from joystick or tilt
 * input. Ground contact comes from the shared static groundtrigger.triggered flag. init_posrot and
 * reset_pos also move the plane_smothfollow transform, keeping it at the plane's start pose.
 */
using UnityEngine;

public class PlaneMoveController : MonoBehaviour {
    /// <summary>
    /// Set in Awake only when empty, so the first plane wins; cleared in OnDestroy only by that
    /// same plane.
    /// </summary>
    public static PlaneMoveController instance;
    public Transform m_transform;
    public bool accflagstate;
    public bool decflagstate;
    /// <summary>
    /// Local position of bodypoint taken in Start; the forward lean lerps z relative to it.
    /// </summary>
    private Vector3 body_startpos;
    public Transform bodypoint;
    /// <summary>
    /// True while the plane counts as landed: set in Awake and on a slow ground stop below 100,
    /// cleared once airborne above 100.
    /// </summary>
    public bool island;
    public bool isdied;
    private float rotationx;
    private float rotationz;
    public float speed;
    public float uplift;
    /// <summary>
    /// Signed roll-recovery factor in [-1, 1] derived from bodypoint's z angle, with a dead zone
    /// near zero.
    /// </summary>
    public float rightleftsoft;
    private float rightleftsoftabs;
    private float bodyZ_soft;
    /// <summary>
    /// Nose-down pitch scale term: rotationx/100 below 90 and -0.2 above 90; pitch down is
    /// multiplied by 0.8 - divesalto.
    /// </summary>
    private float divesalto;
    /// <summary>
    /// rotationx/200 below 90, else 0; subtracted from the banking rate.
    /// </summary>
    private float diveblocker;
    /// <summary>
    /// Maps an input axis value to a turn amount for yaw and, in unity_controller, pitch.
    /// </summary>
    public AnimationCurve rotateCurve;
    public float Maxspeed;
    /// <summary>
    /// Speed below which the plane sinks in the air and above which ground throttle produces lift.
    /// </summary>
    public float TakeoffSpeed;
    /// <summary>
    /// Cruise ceiling: with no throttle or brake in the air, speed above this drifts back down to
    /// it.
    /// </summary>
    public float Maxspeedlimit;
	public float accSpeed;
    public float rotation_base_x = 100f;
    public float rotation_base_y_di = 40f;
    public float rotation_base_y = 150f;
    public float body_rotation_z = 100f;
    /// <summary>
    /// Pose that reset_pos and the out-of-range return use; taken in Start, replaced by
    /// init_posrot.
    /// </summary>
    private PosRot startpos = new PosRot();
    private Vector3 rangevec = new Vector3();
    private bool isoutrange;
    /// <summary>
    /// Seconds spent out of range since the last exit; reset only when the plane leaves range
    /// again.
    /// </summary>
    private float backtime;
	void Awake(){
		if (instance == null) {
			instance = this;
		}
		m_transform = transform;
		// Clears the shared ground flag, so a new plane starts with no ground contact while island
		// is true.
		groundtrigger.triggered = false;
		island = true;
	}
	/// <summary>
	/// Low quality uses fixed tuning; otherwise values come from curctl_att. rotation_base_y_di,
	/// the ground steering rate, is set by neither branch.
	/// </summary>
	public void initinfo(ctl_att curctl_att) {
        if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.MediumQuality)
        {
            TakeoffSpeed = 120f;
            Maxspeedlimit = 160f;
            Maxspeed = 180f;
            accSpeed = 25f;
            rotation_base_x = 30f;
            rotation_base_y = 30f;
            body_rotation_z = 70f;
        }
        else {
            TakeoffSpeed = curctl_att.takeoffspeed;
            Maxspeedlimit = curctl_att.maxspeedlimit;
            Maxspeed = curctl_att.maxspeed;
            accSpeed = curctl_att.accspeed;
            rotation_base_x = curctl_att.rotatex;
            rotation_base_y = curctl_att.rotatey;
            body_rotation_z = curctl_att.bodyz;
        }
	}
	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}
	void Start () {
        body_startpos = bodypoint.localPosition;
		startpos.pos = m_transform.position;
		startpos.rot = m_transform.eulerAngles;
	}
	/// <summary>
	/// A pose below height 50 starts at rest on the ground; higher poses start at takeoff speed so
	/// the plane does not sink at once.
	/// </summary>
	public void init_posrot(PosRot curpr) {
        if (curpr.pos.y < 50) speed = 0f;
        else speed = TakeoffSpeed;
		m_transform.position = curpr.pos;
		m_transform.rotation = Quaternion.Euler (curpr.rot);
		isdied = false;
		startpos = curpr;
		// The follow transform jumps with the plane instead of trailing from the old spot.
		plane_smothfollow.instance.m_Transform.position = curpr.pos;
		plane_smothfollow.instance.m_Transform.rotation = Quaternion.Euler (curpr.rot);
	}
	public void reset_pos() {
        // A ground start pose is lifted 300 so the respawn happens in the air.
        if (startpos.pos.y < 100)
        {
            m_transform.position = startpos.pos + Vector3.up * 300f;
        }
        else {
            m_transform.position = startpos.pos;
        }
		m_transform.rotation = Quaternion.Euler (startpos.rot);
		isdied = false;
		plane_smothfollow.instance.m_Transform.position = startpos.pos;
		plane_smothfollow.instance.m_Transform.rotation = Quaternion.Euler (startpos.rot);
		// Cleared so the lifted plane is treated as airborne.
		groundtrigger.triggered = false;
	}
    void LateUpdate()
    {
        if (isdied || !GlobalInf.loading_over) return;
        //飞出范围检测
        if (!isoutrange)
        {
            // Distance is horizontal only; y is zeroed, and height is limited on its own at 4000.
            rangevec = m_transform.position - GlobalInf.centerpoint;
            rangevec.y = 0;
            // Example: flyrange 3000 and a horizontal offset of (2000, 2500) gives about 3201, so
            // the plane is out of range.
            if (rangevec.magnitude > GlobalInf.flyrange || m_transform.position.y > 4000f)
            {
                isoutrange = true;
                backtime = 0;
                AudioController.instance.play(AudioType.warning, 0f);
                UIController.instance.show_hitinfo("You fly out of melee range, please return back!");
                UIController.instance.hitinfo_appear();
            }
        }
        else
        {
            backtime += Time.deltaTime;
            // Past 10 seconds the plane is moved back every frame until the check below finds it
            // in range.
            if (backtime > 10f)
            {
                if (startpos.pos.y > 100)
                {
                    m_transform.position = startpos.pos;
                    m_transform.rotation = Quaternion.Euler(startpos.rot);
                    plane_smothfollow.instance.m_Transform.position = startpos.pos;
                    plane_smothfollow.instance.m_Transform.rotation = Quaternion.Euler(startpos.rot);
                }
                else
                {
                    // A ground start is lifted 600 for this return, while the follow transform
                    // goes to the unlifted start.
                    m_transform.position = startpos.pos + Vector3.up * 600f;
                    m_transform.rotation = Quaternion.Euler(startpos.rot);
                    plane_smothfollow.instance.m_Transform.position = startpos.pos;
                    plane_smothfollow.instance.m_Transform.rotation = Quaternion.Euler(startpos.rot);
                }
            }
            // Checked again each frame, so flying back inside stops the warning without a
            // teleport.
            rangevec = m_transform.position - GlobalInf.centerpoint;
            rangevec.y = 0;
            if (rangevec.magnitude < GlobalInf.flyrange && m_transform.position.y < 4000)
            {
                isoutrange = false;
                AudioController.instance.stop(AudioType.warning);
                UIController.instance.hitinfo_disappear();
            }
        }
        android_controller();
        if (groundtrigger.triggered)
        {
            // A landing counts only when grounded, nearly stopped, not already landed and below
            // 100; it is saved once per landing.
            if (speed < 1f && !island)
            {
                if (m_transform.position.y < 100f)
                {
                    island = true;
                    GamePlayerprefs.instance.saveLandachi();
                }
            }
        }
        else {
            // Leaving the ground above 100 arms the next landing.
            if (m_transform.position.y > 100f && island) {
                island = false;
            }
        }
        // Engine pitch follows speed as a fraction of takeoff speed, e.g. 60/120 gives 0.5; above
        // takeoff speed the pitch stays where it was last set.
        if (speed <= TakeoffSpeed)
            AudioController.instance.setpitch(speed / TakeoffSpeed); 
    }
	/// <summary>
	/// Keyboard variant: Horizontal and Vertical axes steer, Z is throttle and X is brake; it runs
	/// the same steps as the joystick branch of android_controller.
	/// </summary>
	public void unity_controller () {		
		// Shown speed is speed*8 minus up to 20 while steering, e.g. speed 150 with full
		// Horizontal shows 1180.
		if (speed > (12))		UIController.instance.showspeedandheight ((int)((speed * 8) - Mathf.Abs(Input.GetAxis ("Horizontal")  * 20f)),(int)(m_transform.position.y));
		else UIController.instance.showspeedandheight ((int)(speed * 8),(int)(m_transform.position.y));

		// Angles are read before this frame's rotations; eulerAngles run 0 to 360, so nose-up
		// pitch and one bank side show up near 360.
		rotationx = m_transform.eulerAngles.x;
        rotationz = bodypoint.localEulerAngles.z;
        if (groundtrigger.triggered) {
            // On the ground the plane only yaws, and only while it is rolling.
            if (speed > 1f)
            {
                m_transform.Rotate(0, rotateCurve.Evaluate(Input.GetAxis("Horizontal")) * Time.deltaTime * rotation_base_y_di, 0, Space.Self);
            }
        }
        else
        {
            // Pitch needs 75% of takeoff speed, e.g. 90 when TakeoffSpeed is 120.
            if (speed > TakeoffSpeed * 0.75f)
            {
                if (Input.GetAxis("Vertical") <= 0)
                {
                    m_transform.Rotate(rotateCurve.Evaluate(Input.GetAxis("Vertical")) * Time.deltaTime * rotation_base_x, 0, 0);
                }
                if (Input.GetAxis("Vertical") > 0)
                {

                    // Nose-down pitch slows as the dive steepens: at rotationx 45 the factor is
                    // 0.35, and with the nose up (wrapped above 90) it is 1.0.
                    m_transform.Rotate((0.8f - divesalto) * rotateCurve.Evaluate(Input.GetAxis("Vertical")) * Time.deltaTime * rotation_base_x, 0, 0);
                }
            }

            m_transform.Rotate(0, Time.deltaTime * rotation_base_y * rotateCurve.Evaluate(Input.GetAxis("Horizontal")), 0, Space.Self);
            // Banks the body opposite to the steering input, weaker while already banked
            // (rightleftsoftabs) or diving (diveblocker).
            bodypoint.Rotate(0, 0, Time.deltaTime * body_rotation_z * (1f - rightleftsoftabs - diveblocker) * rotateCurve.Evaluate(Input.GetAxis("Horizontal")) * (-1), Space.World);
        }
		
		if (Input.GetAxis ("Horizontal") <= 0 && rotationz > 0 && rotationz < 90) {
			// Bank between 0 and 90 gives a negative factor, e.g. 30 gives -0.66; from about 45.5
			// on it is clamped to -1 below.
			rightleftsoft = rotationz * (2.2f / 100) * (-1);
			
		}
		if (Input.GetAxis ("Horizontal") >= 0 && rotationz > 270) {
			// Equals 0.022 * (360 - rotationz), e.g. 330 gives 0.66, mirroring the other side.
			rightleftsoft = 7.92f - rotationz * (2.2f / 100);
			
		}
		if (rightleftsoft > 1) {
			rightleftsoft = 1;
		}
		if (rightleftsoft < -1) {
			rightleftsoft = -1;
		}
		// Dead zone: below 0.01 the factor is zero, which stops the self-leveling below.
		if (rightleftsoft > -0.01 && rightleftsoft < 0.01) {
			rightleftsoft = 0;
		}

        
        rightleftsoftabs = Mathf.Abs(rightleftsoft);
		
		if (rotationx < 90) {
			divesalto = rotationx / 100;
		}
		if (rotationx > 90) {
			divesalto = -0.2f;
		};
		
		if (rotationx < 90) {
			diveblocker = rotationx / 200;
		} else
			diveblocker = 0;
        
        // While input steers against the current bank side, rightleftsoft, whatever value it
        // holds, adds extra roll.
        if (rotationz < 180 && Input.GetAxis("Horizontal") > 0)
		{
            bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
		}
		if (rotationz > 180 && Input.GetAxis("Horizontal") < 0)
		{
            bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
		}
		
		// With no steering, bank between 225 and 135 through 0 eases toward level at a rate scaled
		// by rightleftsoftabs, so it slows as the roll shrinks.
		if (!Input.GetButton ("Horizontal")) 
		{		
			if (rotationz < 135) {
                bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * (0f - body_rotation_z), Space.World);
			}
			if (rotationz > 225) {
                bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * body_rotation_z, Space.World);
			}
		}
        if (groundtrigger.triggered)
        {
            // On the ground, pitch and roll are zeroed and only the heading is kept.
            m_transform.rotation = Quaternion.Euler(0, m_transform.eulerAngles.y, 0);
        }

		
		// Forward motion uses the speed from before this frame's change.
		m_transform.Translate (0, 0, speed * Time.deltaTime);			//moving forwards
		if (groundtrigger.triggered) {
            if (Input.GetKey(KeyCode.Z) && speed < Maxspeed)
            {
                speed += Time.deltaTime * accSpeed;
            }
            // On the ground, releasing throttle coasts down to zero.
            if (!Input.GetKey(KeyCode.Z) && speed > 0)
            {
                speed -= Time.deltaTime * accSpeed;
            }
		} else {
            if (Input.GetKey(KeyCode.Z) && speed < Maxspeed)
            {
				speed += Time.deltaTime * accSpeed;
            }
            // The brake cannot take speed below 80% of takeoff speed; holding both keys cancels
            // out.
            if (Input.GetKey(KeyCode.X) && speed > TakeoffSpeed * 0.8f)
            {
				speed -= Time.deltaTime * accSpeed;
            }
            if (!Input.GetKey(KeyCode.X) && !Input.GetKey(KeyCode.Z))
            {
                // With no keys held, speed rises toward takeoff speed and, above Maxspeedlimit,
                // falls back to it; e.g. with a limit of 160, 170 drifts to 160.
                if (speed < TakeoffSpeed)
                {
					speed += Time.deltaTime * accSpeed;
                }
                else
                {
                    if (speed > Maxspeedlimit)
                    {
						speed -= Time.deltaTime * accSpeed;
                    }
                }
            }
		}
		// A decrement can overshoot below zero.
		if (speed < 0f) {
			speed = 0;
		}
		
		// Vertical motion uses last frame's uplift scaled by 1/5; a negative uplift sinks the
		// plane.
		m_transform.Translate (0, ((uplift) * Time.deltaTime) / 5, 0);			//moving up and down
		
		if (groundtrigger.triggered) {
			if (Input.GetKey (KeyCode.Z)) {
                // Throttle past takeoff speed lifts the plane by the excess, e.g. 130 - 120 gives
                // 10, which is 2 units per second; below takeoff speed the previous uplift is
                // kept.
                if (TakeoffSpeed < speed)
                {
                    uplift = speed - TakeoffSpeed;
                }
            } else {
				uplift = 0;
			}
        } else {
			// air start
			if (m_transform.position.y < 200f) {
                // Below 200 the plane climbs or sinks by its speed over or under takeoff speed.
                uplift = 0f - TakeoffSpeed + speed;
			} else {
                // Above 200, height holds at or above takeoff speed and only sinks when slower.
                if (speed < TakeoffSpeed) {
                    uplift = 0f - TakeoffSpeed + speed;
                } else {
                    uplift = 0f;
                }
            }
		}
		//握住向前键时 推动身体的奇怪转向键
		if (Input.GetKey (KeyCode.Z)) {
            // Throttle slides the body forward 3 units in local z; a Lerp factor of deltaTime
            // approaches it gradually.
            bodypoint.localPosition = new Vector3(body_startpos.x, body_startpos.y, Mathf.Lerp(bodypoint.localPosition.z,body_startpos.z + 3,Time.deltaTime * 1));
		}
		//握住向后键或者不握住向前键，都回到中心位置
		if (Input.GetKey (KeyCode.X) || !Input.GetKey (KeyCode.Z)) {
            bodypoint.localPosition = new Vector3(body_startpos.x, body_startpos.y, Mathf.Lerp(bodypoint.localPosition.z, body_startpos.z, Time.deltaTime * 1));
		}
	}

    /// <summary>
    /// Same flight steps as unity_controller, but BUTTON control reads joystickAxis (x steers, y
    /// pitches) and other types read tilt gravityAxis (y steers, x pitches). Throttle and brake
    /// come from accflagstate and decflagstate.
    /// </summary>
    public void android_controller()
    {
        rotationx = m_transform.eulerAngles.x;
        rotationz = bodypoint.localEulerAngles.z;
        if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
        {
            // Shown speed is reduced by the stick's x deflection, as with the keyboard.
            if (speed > (12))        UIController.instance.showspeedandheight((int)((speed * 8) - Mathf.Abs(Joystick.joystickAxis.x * 20f)), (int)(m_transform.position.y));
            else UIController.instance.showspeedandheight((int)(speed * 8), (int)(m_transform.position.y));
            if (groundtrigger.triggered)
            {
                if (speed > 1f)
                {
                    m_transform.Rotate(0, rotateCurve.Evaluate(Joystick.joystickAxis.x) * Time.deltaTime * rotation_base_y_di, 0, Space.Self);

                }
            }
            else
            {
                if (speed > TakeoffSpeed * 0.75f)
                {
                    if (Joystick.joystickAxis.y <= 0)
                    {
                        // Stick pitch is applied raw, without rotateCurve.
                        m_transform.Rotate(Joystick.joystickAxis.y * Time.deltaTime * rotation_base_x, 0, 0);

                    }
                    if (Joystick.joystickAxis.y > 0)
                    {
                        m_transform.Rotate((0.8f - divesalto) * Joystick.joystickAxis.y * Time.deltaTime * rotation_base_x, 0, 0);

                    }
                }
                m_transform.Rotate(0, Time.deltaTime * rotation_base_y * rotateCurve.Evaluate(Joystick.joystickAxis.x), 0, Space.Self);
                bodypoint.Rotate(0, 0, Time.deltaTime * body_rotation_z * (1f - rightleftsoftabs - diveblocker) * Joystick.joystickAxis.x * (-1), Space.World);
            }

            if (Joystick.joystickAxis.x <= 0 && rotationz > 0 && rotationz < 90)
            {
                rightleftsoft = rotationz * (2.2f / 100) * (-1);

            }
            if (Joystick.joystickAxis.x >= 0 && rotationz > 270)
            {
                rightleftsoft = 7.92f - rotationz * (2.2f / 100);

            }
            if (rightleftsoft > 1)
            {
                rightleftsoft = 1;
            }
            if (rightleftsoft < -1)
            {
                rightleftsoft = -1;
            }
            if (rightleftsoft > -0.01 && rightleftsoft < 0.01)
            {
                rightleftsoft = 0;
            }


            rightleftsoftabs = Mathf.Abs(rightleftsoft);

            if (rotationx < 90)
            {
                divesalto = rotationx / 100;
            }
            if (rotationx > 90)
            {
                divesalto = -0.2f;
            };

            if (rotationx < 90)
            {
                diveblocker = rotationx / 200;
            }
            else
                diveblocker = 0;

            if (rotationz < 180 && Joystick.joystickAxis.x > 0)
            {
                bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
            }
            if (rotationz > 180 && Joystick.joystickAxis.x < 0)
            {
                bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
            }

            // Self-leveling starts only when the stick x is exactly zero.
            if (Joystick.joystickAxis.x == 0)
            {
                if (rotationz < 135)
                {
                    bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * (0f - body_rotation_z), Space.World);
                }
                if (rotationz > 225)
                {
                    bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * body_rotation_z, Space.World);
                }
            }
        }
        else
        {

            // The tilt display deduction uses gravityAxis.y, the tilt steering axis.
            if (speed > (12)) UIController.instance.showspeedandheight((int)((speed * 8) - Mathf.Abs(Joystick.gravityAxis.y * 20)), (int)(m_transform.position.y));
            else UIController.instance.showspeedandheight((int)(speed * 8), (int)(m_transform.position.y));
            if (groundtrigger.triggered)
            {
                if (speed > 1f)
                {
                    // Tilt steering uses raw axes throughout, with no rotateCurve.
                    m_transform.Rotate(0, Joystick.gravityAxis.y * Time.deltaTime * rotation_base_y_di, 0, Space.Self);

                }
            }
            else
            {
                if (speed > TakeoffSpeed * 0.75f)
                {
                    if (Joystick.gravityAxis.x <= 0)
                    {
                        m_transform.Rotate(Joystick.gravityAxis.x * Time.deltaTime * rotation_base_x, 0, 0);

                    }
                    if (Joystick.gravityAxis.x > 0)
                    {
                        m_transform.Rotate((0.8f - divesalto) * Joystick.gravityAxis.x * Time.deltaTime * rotation_base_x, 0, 0);

                    }
                }
                m_transform.Rotate(0, Time.deltaTime * rotation_base_y * Joystick.gravityAxis.y, 0, Space.Self);
                bodypoint.Rotate(0, 0, Time.deltaTime * body_rotation_z * (1f - rightleftsoftabs - diveblocker) * Joystick.gravityAxis.y * (-1), Space.World);
            }

            if (Joystick.gravityAxis.y <= 0 && rotationz > 0 && rotationz < 90)
            {
                rightleftsoft = rotationz * (2.2f / 100) * (-1);

            }
            if (Joystick.gravityAxis.y >= 0 && rotationz > 270)
            {
                rightleftsoft = 7.92f - rotationz * (2.2f / 100);

            }
            if (rightleftsoft > 1)
            {
                rightleftsoft = 1;
            }
            if (rightleftsoft < -1)
            {
                rightleftsoft = -1;
            }
            if (rightleftsoft > -0.01 && rightleftsoft < 0.01)
            {
                rightleftsoft = 0;
            }


            rightleftsoftabs = Mathf.Abs(rightleftsoft);

            if (rotationx < 90)
            {
                divesalto = rotationx / 100;
            }
            if (rotationx > 90)
            {
                divesalto = -0.2f;
            };

            if (rotationx < 90)
            {
                diveblocker = rotationx / 200;
            }
            else
                diveblocker = 0;

            if (rotationz < 180 && Joystick.gravityAxis.y > 0)
            {
                bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
            }
            if (rotationz > 180 && Joystick.gravityAxis.y < 0)
            {
                bodypoint.Rotate(0, 0, rightleftsoft * Time.deltaTime * body_rotation_z, Space.World);
            }

            // An exact zero tilt is needed before the body levels itself.
            if (Joystick.gravityAxis.y == 0)
            {
                if (rotationz < 135)
                {
                    bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * (0f - body_rotation_z), Space.World);
                }
                if (rotationz > 225)
                {
                    bodypoint.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * body_rotation_z, Space.World);
                }
            }
        }
        if (groundtrigger.triggered)
        {
            m_transform.rotation = Quaternion.Euler(0, m_transform.eulerAngles.y, 0);
        }


        m_transform.Translate(0, 0, speed * Time.deltaTime);			//moving forwards
        if (groundtrigger.triggered)
        {
            // The throttle flag replaces the Z key; on the ground, without it, speed coasts to
            // zero.
            if (accflagstate && speed < Maxspeed)
            {
                speed += Time.deltaTime * accSpeed;
            }
            if (!accflagstate && speed > 0)
            {
                speed -= Time.deltaTime * accSpeed;
            }
        }
        else
        {
            if (accflagstate && speed < Maxspeed)
            {
				speed += Time.deltaTime * accSpeed;
            }
            if (decflagstate && speed > TakeoffSpeed * 0.8f)
            {
				speed -= Time.deltaTime * accSpeed;
            }
            // With neither flag set in the air, speed settles between takeoff speed and
            // Maxspeedlimit.
            if (!decflagstate && !accflagstate)
            {
                if (speed < TakeoffSpeed)
                {
					speed += Time.deltaTime * accSpeed;
                }
                else
                {
                    if (speed > Maxspeedlimit)
                    {
						speed -= Time.deltaTime * accSpeed;
                    }
                }
            }
        }
        if (speed < 0f)
        {
            speed = 0;
        }



        // This applies the uplift computed in the previous frame.
        m_transform.Translate(0, ((uplift) * Time.deltaTime) / 5, 0);			//moving up and down


        if (groundtrigger.triggered)
        {
            if (accflagstate)
            {
                // Lift on the ground comes only with throttle and speed past takeoff speed.
                if (TakeoffSpeed < speed)
                {
					uplift = speed - TakeoffSpeed;
                }
            }
            else
            {
                uplift = 0;
            }
        }
        else
        {
            // air start
            if (m_transform.position.y < 200f)
            {
				// Below 200 in the air, vertical motion follows the speed's margin over takeoff
				// speed.
				uplift = 0f - TakeoffSpeed + speed;
            }
            else
            {
                if (speed < TakeoffSpeed)
                {
					uplift = 0f - TakeoffSpeed + speed;
                }
                else
                {
                    uplift = 0f;
                }
            }
        }

        //握住向前键时 推动身体的奇怪转向键
        if (accflagstate)
        {
            // Throttle leans the body forward, and brake or no throttle eases it back to its start
            // z.
            bodypoint.localPosition = new Vector3(body_startpos.x, body_startpos.y, Mathf.Lerp(bodypoint.localPosition.z, body_startpos.z + 3, Time.deltaTime * 1));
        }
        //握住向后键或者不握住向前键，都回到中心位置
        if (decflagstate || !accflagstate)
        {
            bodypoint.localPosition = new Vector3(body_startpos.x, body_startpos.y, Mathf.Lerp(bodypoint.localPosition.z, body_startpos.z, Time.deltaTime * 1));
        }
    }
}
