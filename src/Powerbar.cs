/*
 * Shrinks or grows redTex along one axis to show val, where 1 is the full bar. Awake records the
 * starting position and scale, which update uses as the full-bar reference.
 */
using UnityEngine;

public class Powerbar : MonoBehaviour 
{
	public enum State {Vertical, Horizontal}
	public GUITexture redTex;
	private Vector3 m_initalScale;
	private Vector3 m_initalPos;
	public State state = State.Vertical;
	public GUITexture tickTexture;

	public Texture chargeTex;
	public Texture nonChargeTex;

	public void Awake()
	{
		m_initalPos = redTex.transform.localPosition;
		m_initalScale = redTex.transform.localScale;
	}

	public void update(float val) 
	{
		float relValue = val;

		if (redTex)
		{
			float pixelInsetX = relValue * m_initalScale.x;
			float pixelInsetY = relValue * m_initalScale.y;
			
			Vector3 temp = redTex.transform.localScale;
			Vector3 pos = m_initalPos;
			
			if (state == State.Horizontal)
			{
				// Shifting by half the lost width keeps the low edge of a centered bar in place: x
				// 0, width 1 and val 0.5 give width 0.5 at x -0.25, with the edge still at -0.5.
				float offset = (m_initalScale.x - pixelInsetX)/2;
				pos.x = m_initalPos.x - offset;
				temp.x = pixelInsetX;
			}
			else
			{
				float offset = (m_initalScale.y - pixelInsetY)/2;
				pos.y = m_initalPos.y - offset;
				temp.y = pixelInsetY;
			}
			redTex.transform.localPosition = pos;
			redTex.transform.localScale = temp;
		}
	}
}
