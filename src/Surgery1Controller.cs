/*
 * Sets up the first surgery: finishing the blood analyzer shows the antiseptic tool, and finishing
 * that shows the catheter tool. When the catheter tool enters its zone, the CatheterTool window
 * opens, and its finish ends the surgery through OnSurgeryFinished.
 */
using UnityEngine;
using UnityToolbag;
using UnityToolbag.Singleton;
using DG.Tweening;


public class Surgery1Controller : BaseSurgeryController 
{
	[Header("Surgery Colliders")]
	public Collider2D CatheterCollider2D = null;
	
	[Header("Surgery Tools")]
	public CollisionEnterTool AntisepticTool = null;
	public CollisionEnterTool CatheterTool = null;
	
	[Header("Others")]
	public CatheterTool CatheterWindowTool = null;
	
	protected override void Start()
	{
		mPatientIndex = Singleton<GameData>.Instance.CurrentPatientIndex;
		
		// The collider's scale and position come from per-patient arrays indexed by mPatientIndex,
		// set before base.Start runs.
		CatheterCollider2D.transform.localScale = AntisepticColliderScale[mPatientIndex];
		CatheterCollider2D.transform.localPosition = AntisepticColliderPosition[mPatientIndex];
		
		base.Start();
	}
	
	protected override void InitLevel()
	{
		BloodAnalyzerTool.OnFinished +=	delegate(BaseTool tool) {
			HideTool(BloodAnalyzerTool);
			ShowTool(AntisepticTool);
		};
		
		AntisepticTool.OnFinished += delegate(BaseTool tool) {
			HideTool(AntisepticTool);
			ShowTool(CatheterTool);
		};
		
		CatheterTool.OnEnterZone += OnCatheterToolEnterZone;
		AntisepticTool.OnEnterZone += OnAntisepticToolEnterZone;
		
		base.InitLevel();
	}
	
	void OnAntisepticToolEnterZone(CollisionEnterTool collisionEnterTool, Collider2D collider)
	{
		// Dragging is turned off so the tool stays put while it tweens to the patient's emit
		// position and its game runs; its finish hides it and completes AntisepticTool.
		collisionEnterTool.drag.enabled = false;
		AntisepticTool antisepticTool = collisionEnterTool.GetComponent<AntisepticTool>();
		antisepticTool.OnFinished = delegate(){
			collisionEnterTool.gameObject.SetActive(false);
			AntisepticTool.finishTool();
		};
		
		antisepticTool.rectTransform.DOAnchorPos3D(AntisepticEmitPosition[mPatientIndex], 0.5f).OnComplete(delegate(){
			
			antisepticTool.StartGame();
		});
	}
	
	void OnCatheterToolEnterZone(CollisionEnterTool tool, Collider2D collider)
	{
		tool.gameObject.SetActive(false);
		CatheterWindowTool.gameObject.SetActive(true);
		// The pause flag stays set while the window is open and is cleared just before the surgery
		// is reported finished.
		isBPMPaused = true;
		CatheterWindowTool.OnFinished = delegate() {
			CatheterWindowTool.gameObject.SetActive(false);
			isBPMPaused = false;
			OnSurgeryFinished(null);
		};
	}	
}
