/*
 * Turns touch drags into one of four directions and remembers the latest for MemoryTime seconds,
 * and reads the G and R keys; InputEnable gates all of them. Start registers a drag detector whose
 * start and end points feed Detect, and the static members read the first instance that woke.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.IO;

[RequireComponent(typeof(InputManager))]
public class GameInput : MonoBehaviour
{
	
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	private static GameInput _Instance;
	
	public static bool Grenade {
		get {
			return InputEnable && Input.GetKeyDown(KeyCode.G);
		}
	}

	public static bool Reload 
	{
		get {
			return InputEnable && Input.GetKeyDown(KeyCode.R);
		}
	}

	/// <summary>
	/// Gets or sets if input enabled
	/// </summary>
	public static bool InputEnable { get; set; }

	public enum InputDirection{ 
		None, 
		Up, 
		Down, 
		Left, 
		Right  
	}
	
	
	private DragGestureDetector _DragDetector;
	private TimeWatch _TimeBuffer;
	public float MemoryTime =  1f;
	
	private Vector2 _Start;
	private Vector2 _End;
	private InputDirection _Direction;
	
	private void Awake()
	{
		if(_Instance==null)
		{
			_Instance = this;
		}
	}
	
	
	private void Start()
	{

		_DragDetector = new DragGestureDetector();
		_DragDetector.Priority = 10;
		_DragDetector.LockTouches = false;
		_DragDetector.MinimumDrag = 10;
		InputManager.Add(_DragDetector);
		
		_DragDetector.DragStart += _DragDetector_DragStart;
		_DragDetector.DragEnd += _DragDetector_DragEnd;
		
	}

	void _DragDetector_DragStart(object sender, GestureEventArgs args)
	{
		_Start = args.Positions[0];
	}
	

	private void _DragDetector_DragEnd(object sender, GestureEventArgs args)
	{
		
		_End = args.Positions[0];
		
		Detect();

	}
	

	
	private void Detect()
	{
		
		bool cross = false;
		
		
		Vector2 dir = _End - _Start;
		
		
		float x = Mathf.Abs(dir.x);
		
		float y = Mathf.Abs(dir.y);
		

		//if cross
		if(x > 2 && y > 2 && x> y)
		{
			float d = y / x;

			if(d > 0.5f)
			{
				cross = true;
				
				_Direction = dir.y > 0 ? InputDirection.Up : InputDirection.Down;
				
			}
			
		}
		
		
		if(!cross)
		{
			// Otherwise the larger axis wins, and equal axes go vertical.
			if(x > y)
			{
				
				_Direction = dir.x > 0 ? InputDirection.Right : InputDirection.Left;
				
			}
			else
			{
				
				_Direction = dir.y > 0 ? InputDirection.Up : InputDirection.Down;
				
			}
			
		}
		
		_TimeBuffer.Begin(MemoryTime);
		
	}
	
	/// <summary>
	/// Sets a direction as if swiped and restarts the memory timer.
	/// </summary>
	public static void ManulaDirection(InputDirection direction)
	{
		
		_Instance._Direction = direction;
		_Instance._TimeBuffer.Begin(_Instance.MemoryTime);
		
	}
	
	/// <summary>
	/// Once the memory time is over the direction is cleared. With checkEnable set and input
	/// disabled, None is returned while the stored direction is kept.
	/// </summary>
	public static InputDirection GetDirection(bool checkEnable = true)
	{
		if(_Instance._TimeBuffer.IsOver)
		{
			UseDirection();
			_Instance._TimeBuffer.End();
		}

		var dir = _Instance._Direction;

		if(checkEnable && !InputEnable)
		{
			dir = InputDirection.None;
		}
		
		return dir;
	}
	
	public static void UseDirection()
	{
		_Instance._Direction = InputDirection.None;
	}
	


	
}
