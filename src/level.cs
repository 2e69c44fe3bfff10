/*
 * Runs a day cycle while the state is Game, advancing a timer that wraps every dayLength seconds.
 * The fraction of the day passes through curves to set the light's intensity, the ambient
 * intensity and a grey skybox tint.
 */
using UnityEngine;

public class level : MonoBehaviour 
{
    public float dayLength = 300;
	public float dayTimer ;
	public Light light;
	public AnimationCurve lightCurve;
	public AnimationCurve ambientCurve;
	public AnimationCurve skyRedCurve;
	// Use this for initialization
	void Start () 
	{
	    Game.Instance.state = Game.GameState.Game;
		// Starts halfway through the cycle, e.g. at 150 s of a 300 s day.
		dayTimer = 0.5f * dayLength;
	}
	
	void FixedUpdate () 
	{
		if (Game.Instance.state == Game.GameState.Game)
        {		
		dayTimer += Time.fixedDeltaTime;		
		
		if (dayTimer > dayLength) 
		{
			dayTimer -= dayLength;
		}		
		float dayT = dayTimer / dayLength;
		
		light.intensity = lightCurve.Evaluate(dayT);
		RenderSettings.ambientIntensity = ambientCurve.Evaluate(dayT);
		
		// All three channels use the same curve value, so the tint is always grey.
		Color skyColor = new Color(skyRedCurve.Evaluate(dayT),skyRedCurve.Evaluate(dayT),skyRedCurve.Evaluate(dayT));
		RenderSettings.skybox.SetColor("_Tint",skyColor);
        }
	}
}
