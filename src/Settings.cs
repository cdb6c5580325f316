using UnityEngine;

public class Settings : MonoBehaviour
{
	/// <summary>
	/// Edge states: 0 idle, 1 pressed this frame, 2 held, 3 released this frame. Input
	/// true,true,false,false gives 1,2,3,0; a press right after a release gives 1 again.
	/// </summary>
	public static int returnState(bool action, int state)
	{
		
		if(action && (state == 0 || state == 3)) state = 1;
		
		else
		{
			if(action) if(state == 1 || state == 2)
			{
				state = 2;
				return state;
			}
			
			if(!action) if(state == 1 || state == 2)
			{
				state = 3;
				return state;
			}
			
			if(!action) if(state == 3 || state == 0)
				state = 0;
		}
		
		return state;
	}
}
