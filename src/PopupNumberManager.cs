using UnityEngine;

// Short popup texts: a label at the top, middle or bottom that goes away after a moment.
public class PopupNumberManager {

	public void AddElement(ElementProperty.ElePos pos, string text)
	{
		GameObject go = new GameObject("PopupElement");
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;

		float y = 0;
		if (pos == ElementProperty.ElePos.EP_Top)
		{
			y = 200;
		}
		else if (pos == ElementProperty.ElePos.EP_Bottom)
		{
			y = -200;
		}
		go.transform.localPosition = new Vector3(0, y, 0);

		Object.Destroy(go, 1.5f);
	}
}
