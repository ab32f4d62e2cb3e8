using UnityEngine;

// Random algorihtm to reduce the chance of a sensitive repetition
public class vFisherYatesRandom {

	int[] randomIndices;
	int randomIndex;

	int prevValue = -1;
	public int Next (int len) 
	{
		// A length of 0 or 1 always returns 0.
		if (len <= 1)
			return 0;
		
		// The identity order 0..len-1 is rebuilt, and a new cycle started, only when the requested
		// length changes.
		if (randomIndices == null || randomIndices.Length != len) {
			randomIndices = new int[len];
			randomIndex = 0;
			for (int i = 0; i < randomIndices.Length; i++)
				randomIndices [i] = i;
		}

		// A new shuffle starts each cycle. Up to 10 attempts are made so the first pick differs
		// from the last value returned, which avoids a repeat across the cycle boundary.
		if (randomIndex == 0) {
			int tryiesCount =0;
		    do
		    {
		        for (int i = 0; i < len - 1; i++)
		        {
		            int swaptarget = Random.Range(i, len);
		            if (swaptarget != i)
		            {
		                int temp = randomIndices[i];
		                randomIndices[i] = randomIndices[swaptarget];
		                randomIndices[swaptarget] = temp;
		            }
		        }
		        if (prevValue != randomIndices[0])
		        {
		            break;
		        }

		        tryiesCount ++;
            } while (tryiesCount  < 10);
		}

		int currentIndex = randomIndices [randomIndex];
		if ((randomIndex += 1) >= randomIndices.Length)
			randomIndex = 0;

		prevValue = currentIndex;
		return currentIndex;
	}
}
