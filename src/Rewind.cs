/*
 * Records this object's position every frame in a ring buffer of rewindRange entries. Holding M
 * disables PlayerMove and replays the stored positions backward, one per frame. Releasing M, or
 * running through the buffer, re-enables movement.
 */
using UnityEngine;


public class Rewind : MonoBehaviour 
{
	public int rewindRange = 60;
	Vector2[] positionBuffer;
	int positionBufferIndex;
	int rewindIndex;
	PlayerMove playerMove;
    bool disableButton;
    bool movingForward = true;


	void Awake()
	{
		InitializeBuffer();
		playerMove = GetComponent<PlayerMove>();
	}


	void Update()
	{
		// Rebuilding the buffer after rewindRange changes refills every slot with the current
		// position and loses the history.
		if(positionBuffer == null || positionBuffer.Length != rewindRange)
		{
			InitializeBuffer();
		}

		if(movingForward)
		{
			UpdateBuffer();
		}

		if(Input.GetKey(KeyCode.M) && !disableButton)
		{            
            if (movingForward)
            {
				// UpdateBuffer has already run this frame and left the index one past the newest
				// entry, so the first rewind frame steps back onto it.
				if(positionBufferIndex <= 0)
				{
					positionBufferIndex = rewindRange - 1;
				}

				else
				{
					positionBufferIndex--;
				}
                playerMove.enabled = false;
                movingForward = false;
                rewindIndex = 0;

            }

            RewindPosition();            
		}

		if(Input.GetKeyUp(KeyCode.M))
		{
			movingForward = true;
			if(!disableButton)
			{
				MoveForward();
			}
            // Releasing M clears the lock set when the buffer ran out.
            disableButton = false;
		}

		if(Input.GetKeyDown(KeyCode.A))
		{
			Debug.Break();
			foreach (Vector2 item in positionBuffer)
			{
				print(item);
			}
		}
	}


	void InitializeBuffer()
	{
		// A range of zero or less falls back to 60.
		if(rewindRange <= 0)
		{
			rewindRange = 60;
		}

		positionBuffer = new Vector2[rewindRange];
		for(int i = 0; i < rewindRange; i++)
		{
			positionBuffer[i] = transform.position;
		}
		positionBufferIndex = 0;
	}


	void UpdateBuffer()
	{
		positionBuffer[positionBufferIndex++] = transform.position;
		if(positionBufferIndex >= rewindRange)
		{
			positionBufferIndex = 0;
		}
	}


	void RewindPosition()
	{		
		transform.position = positionBuffer[positionBufferIndex--];
		if(positionBufferIndex < 0)
		{
			positionBufferIndex = rewindRange - 1;
		}

		rewindIndex++;

		// Stops after rewindRange minus 1 steps, for example 59 of 60, and locks M until it is
		// released.
		if(rewindIndex >= rewindRange - 1)
		{			
			MoveForward();
            disableButton = true;
		}
	}


	void MoveForward()
	{
		playerMove.enabled = true;
		playerMove.StartMove();
		movingForward = true;
	}
}
