/*
 * Abstract base for scene controllers; Start has the subclass build its state machine. Each fixed
 * step advances the global action manager, this scene's state machine and its own action manager,
 * in that order, by the fixed timestep. Clicks and GUI drawing go to the state machine.
 */
using UnityEngine;
using System;
using Common;

public abstract class SceneScript : MonoBehaviour {
	private bool showError = false;
	private bool showFPS = false;
	public Common.ClientStateMachine machine = new Common.ClientStateMachine();
	public ActionManager actionManager = new ActionManager();
	public Logger log = new Logger();
	
	private float stepTime = 10f;
	/// <summary>
	/// Takes the first two digits and the value modulo 100, so a Version of 12345 gives r1.2.45.
	/// </summary>
	private string version = string.Format("r{0}.{1}.{2}",
		Common.GlobalDefine.Version.ToString()[0],
		Common.GlobalDefine.Version.ToString()[1], 
		(Common.GlobalDefine.Version % 100).ToString());
	
	// Use this for initialization
	public virtual void Start () {
		OnCreateMachine();
	}

	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void FixedUpdate ()
	{
		Global.actionManager.Update(Time.fixedDeltaTime);
		machine.Update(Time.fixedDeltaTime);
		actionManager.Update(Time.fixedDeltaTime);
	}
	
	private void OnMouseClick(int button) {
		machine.OnMouseClick(button);
	}

	private void OnGUI ()
	{
		machine.OnGUI();
	}

	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}

	public abstract void OnCreateMachine();
};
