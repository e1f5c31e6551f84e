using UnityEngine;

/// <summary>
/// 차량에 서스펜션 효과를 주기 위한 타이어 - 차체 연결 기믹
/// </summary>
public class WheelAttach : MonoBehaviour {

	Transform linesTransform;

	LineRenderer[] lineRenderers;

	/// <summary>
	/// 바퀴들 담아둘 변수
	/// </summary>
	Transform[] wheels;

	/// <summary>
	/// Anim 의 자식 "wPoints" 의 자식들으로 각 wheels 와 연결선의 끝을 담아둘 변수
	/// </summary>
	Transform[] wPoints;

	/// <summary>
	/// 타이어가 차량으로 달라 붙는 듯한 효과를 위한 transform position 값 비교를 위한 변수
	/// </summary>
	float beforePos = 0;

	/// <summary>
	/// 가동 시 Body.FindChild("Wheels") 의 자식들을 wheels 변수안에 담고 Anim 의 자식 wPoints 의 자식들으로 wheels 에 담은 각 번호의 transform 을 연결선의 끝으로 잡아둠
	/// </summary>
	void Awake()
	{
		Transform b = transform.FindChild("Body");
		// GetComponentsInChildren also returns the "Wheels" transform itself at index 0. Every
		// loop therefore runs to Length-1 and reads wheels[i+1].
		wheels = b.FindChild("Wheels").GetComponentsInChildren<Transform>();

		wPoints = new Transform[wheels.Length];

		Transform wPointHolder = new GameObject("wPoints").transform;
		wPointHolder.SetParent(b.FindChild("UpDown").FindChild("Anim"));

		// Each Point is created at its wheel's start position, under the animated body. The line
		// stretches as the body moves against the wheel. With 5 entries in wheels, 4 points and 4
		// lines are used.
		for (int i = 0; i < wheels.Length-1; i++)
		{
			Transform p = new GameObject("Point").transform;
			p.SetParent(wPointHolder);
			p.position = wheels[i+1].position;
			wPoints[i] = p;
		}

		LineRendererSetup();
	}

	void Start() {
	}

	/// <summary>
	/// 모든 업데이트가 끝난 뒤 연결선 위치를 갱신
	/// </summary>
	void LateUpdate () {

		// Runs in LateUpdate so both line ends use positions after this frame's movement and
		// animation.
		LineRendererUpdate();

	}

	/// <summary>
	/// 연결선 표시 여부에 따라 두께 설정
	/// </summary>
	/// <param name="OnOff"></param>
	public void SetLineWidth(bool OnOff)
	{
		float t = 0f;
		if(OnOff) t = 0.15f;
		for (int i = 0; i < wheels.Length-1; i++)
		{
			lineRenderers[i].SetWidth (t, t);
		}
	}

	/// <summary>
	/// 각 바퀴와 Point 사이의 연결선 위치 갱신
	/// </summary>
	void LineRendererUpdate()
	{
		for (int i = 0; i < wheels.Length-1; i++)
		{
			lineRenderers[i].SetPosition(0, wheels[i+1].position);
			lineRenderers[i].SetPosition(1, wPoints[i].position);
		}		
	}

	/// <summary>
	/// Body 의 Lines 에 있는 LineRenderer 들을 켜고 두께를 0 으로 초기화
	/// </summary>
	void LineRendererSetup()
	{
		linesTransform = transform.FindChild("Body").FindChild("Lines");

		// Lines needs at least one LineRenderer for each wheel, in the same order as the wheels.
		lineRenderers = linesTransform.GetComponentsInChildren<LineRenderer>();

		for (int i = 0; i < wheels.Length-1; i++)
		{
			lineRenderers[i].enabled = true;
			lineRenderers[i].SetWidth(0, 0);
		}
	}
}
