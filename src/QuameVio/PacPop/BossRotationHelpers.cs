using QuameVio.BubbleShooter;
using System.Collections.Generic;

namespace QuameVio.PacPop
{
	public static class BossRotationHelpers
	{
		public static int MAX_RADIUS = 3;
		/// <summary>
		/// A shared scratch buffer for GetNeighborIndices; callers copy out of it, because the next
		/// call overwrites it. This is not safe to call re-entrantly.
		/// </summary>
		private static GridPosition[] staticNeighborIndices = new GridPosition[6] { 
			new GridPosition(), new GridPosition(), new GridPosition(), 
			new GridPosition(), new GridPosition(), new GridPosition()
		};

		/// <summary>
		/// The center of the boss is the "0", I'm using a radial math system to determine the size of the bide base on "rings", kinda like dart board sections but formed in to a hexagon. <seealso cref="BossRotationManager"/>
		/// 
		/// The matrix below shows the matrix used for defining the way this math works, however, there is some error since the method used is to find the center, then go flush right, down back out diagionally, 
		/// then follow along indicies to figure out the number of bubbles wide in each direction it goes. (so 1 means 1 each way, 2 means 3, and 3 is 5) Because there are no loops to go TO the outside of the 
		/// rings needed by the "2" and "3" options, some errors occur. To combat this, "If" and "else if" argroithms needed to be used for each of the directions needed respectively.
		/// 
		/// Example : If you stepped flush right TO get to the ninth "2" in the matrix, you will encounter a "3" instead of continuing, so there are added checks that after forming the initial set to
		/// check direction left and check direction diagionally to get these results. If you USE the initial set from the go flush right, like I tried at first, you WILL encounter bullshit results.
		/// 
		/// Note : The straight horizontal matrix used to check the results of this algorithm is in the ""BossRotationHelpers_Matrix_V2.JPG".
		/// 
		//  1            2                           3
		//                             0,-1,1    -1,-1,1   -2,-1,1
		//               0,-1,0     0,0,0         -1,0,0    -2,0,0
		//       0,1,1           0,1,0          -1,1,0      -1,1,1
		// 
		// ( x, y, z)
		// x == flush right, y == Diagnollly up and right, z == diagnoally down and right
		// center of the boss "0"
		/// </summary>
		/// <param name="output"> out list of the full number of children on the boss, without the center. </param>
		/// <param name="bossCenter">who is the center (0) of the boss's matrix (and what is used to figure out radial distance)</param>
		/// <param name="radius">How big of a boss is being made (see explanation)</param>
		/// <param name="activeBoard">The Active board to check if the child positions are inbounds for the board</param>
		/// <returns>If it was able to get a full set of the children on the boss</returns>
		public static bool GetChildGridPositions(out List<GridPosition> output, GridPosition bossCenter, int radius, Board activeBoard)
		{
			// output is never null on return, even when false is returned.
			output = new List<GridPosition>();

			switch(radius)
			{
				// I can return the center because while output is not used, the center is figured off the CONTROLLER that is handling this function call
				// Plus once the pieces get moved, the boss doesn't actually use this function so no bubbles (none) would get skipped.
				case 1: //you are a only this 1 number, nothing off the center is complete for the rotation chain 
					// Radius 1 returns true with an empty list; callers still get the centre
					// through their own argument.
					return true;
				// Base the 1 statement plus some (explained above, or seen in matrix image
				case 2:
					activeBoard.GetNeighborIndices(bossCenter, staticNeighborIndices);
					// Radius 2 adds the six neighbours of the centre, each copied out of the
					// shared buffer.
					foreach(GridPosition pos in staticNeighborIndices)
					{
						output.Add(new GridPosition(pos));
					}
					break;
				// Base 2 statement however SEE exaplanation. 
				case 3:
					// Get the "owned by center point" initial set. Now we have a base, SEE explanation on if statements, IF you don't want to know explaination and only want code : this is along the lines of.
					// 1. Get initial set flush right
					// 2. Check all real quick
					// 3. Follow strait line back out diagionally and look right ONLY ("flush right" from your new starting point), Check real quick
					// 4. repeat those steps for the remaining 3 sides
					activeBoard.GetNeighborIndices(bossCenter, staticNeighborIndices);
					List<GridPosition> startingPosList = new List<GridPosition> ();
					foreach(GridPosition pos in staticNeighborIndices)
					{
						output.Add(new GridPosition(pos));
						startingPosList.Add(new GridPosition(pos));
					}

					// Radius 3 adds the neighbours of each ring-1 cell, skipping duplicates by col
					// and row, so each cell appears once. The centre itself can come back in as a
					// neighbour, because the list starts without it.
					foreach (GridPosition pos in startingPosList)
					{
						// One 'statistless' function, this function just loops through stuff and doesn't output anything that keeps 'state'
						activeBoard.GetNeighborIndices(pos.col, pos.row, staticNeighborIndices);
						foreach (GridPosition neighborPos in staticNeighborIndices)
						{
							bool isDuplicate = false;
							foreach(GridPosition checkedPositions in output)
							{
								if(checkedPositions.col == neighborPos.col && checkedPositions.row == neighborPos.row)
								{
									isDuplicate = true;
								}
							}

							if(!isDuplicate)
							{
								output.Add(new GridPosition(neighborPos));
							}
						}
					}
					break;
				default: //you don't follow the script, you crazy never gonna happen whatever the hell this is it cant be a negative number right???
					return false;
			}

			// Trim the outputs if bubbles are out of bounds since they really don't exist....
			bool hasFoundFullSet = false;
			// With an empty output the result is false.
			if(output.Count > 0)
			{
				hasFoundFullSet = true;
				// Buble still exists, it's basically offset which means you need MOST to have them exsit ON THE BOARD to be legit, otherwise things exist OFF THE BOARD
				foreach(GridPosition postion in output)
				{
					// Odd rows are one cell shorter on this board, so their valid columns stop at
					// colCount-2. For example, with colCount 10, even rows allow 0..9 and odd rows
					// allow 0..8.
					if(postion.row % 2 == 0)
					{
						if(postion.col < 0 || postion.col >= (activeBoard.colCount))
						{
							// A single out-of-range cell makes the whole set fail, but the list is
							// not trimmed.
							hasFoundFullSet = false;
						}
					}
					else
					{
						if(postion.col < 0 || postion.col >= (activeBoard.colCount-1))
						{
							hasFoundFullSet = false;
						}
					}
				}
			}

			return hasFoundFullSet;
		}

		public static BigGhostBubbleCenter FindBigGhostCenterFromPointOnBoss(GridPosition startPoint, Board activeBoard)
		{
			BigGhostBubbleCenter bubbleCenter = null;
			List<GridPosition> totalCircle;
			// Searches the full radius-3 area around startPoint, so any piece of the boss within
			// that reach finds its centre; the first BigGhostBubbleCenter in list order wins.
			if(BossRotationHelpers.GetChildGridPositions(out totalCircle, startPoint, MAX_RADIUS, activeBoard))
			{
				foreach(GridPosition bubble in totalCircle)
				{
					if(bubbleCenter == null)
					{
						IBubble foundBubble = activeBoard.GetCell(bubble);
						bubbleCenter = (foundBubble as BigGhostBubbleCenter);
					}
				}
			}

			return bubbleCenter;
		}


		/// <summary>
		/// This function will fill an output list with ONLY the positions of the indicated radius.
		/// Child method to "GetChildGridPositions" in this class. Meant only for the active rotation table <see cref="BossRotationManager"/>
		/// </summary>
		public static bool GetChildGridPositionsAtSpecificRadius(out List<GridPosition> output, GridPosition bossCenter, int radius, Board activeBoard)
		{
			output = new List<GridPosition>();

			// I know it's a set of if's, they all did something i needed, right now it 'is' readable as is.
			if(radius <= 0)
			{
				// not much to do, not even getting the center
				output.Add(bossCenter);
			}
			else
			{
				GridPosition startPos = new GridPosition(bossCenter.col,bossCenter.row);
				for(int i = 0; i < radius; i++)
				{
					// step to the radius, this is so the step counter knows where to start at the radius
					activeBoard.GetNeighborIndices(startPos, staticNeighborIndices);
					// Index 0 of the neighbour buffer is the step used to walk outward, so after
					// the loop startPos sits radius cells away from the centre.
					startPos = staticNeighborIndices[0];
				}

				// starting again, just now from the new position at the position of the radius, same concepts. Start at the top, go "flush right" then go back above the center of the board just to be dirty. (like the G in gross)
				output.Add(new GridPosition(startPos));

				// Figured out a generic loop can work to finish the rest of it
				// * Means the first result is to go Dead center in the direction associated ({2}), then a sequence is followed to get the rest of the direction ({.. etc})
				// Bullshit in text
				// 1. Starts with going "diagionally down and to the right" , starts on 2. 
				// 2. sets series of "go in the direction and take one step away from center 3. once all finished will find the proper point without null references.
				int[] directionArray = {2, 3, 4, 5, 0, 1};
				// Example code (int[]{3,4,5}) for the one that goes straight down ---
				// 1. Start with STARTING DIRECTION ({2}) ---
				// 2. Go down 
				// 3 Turn right go down (same as 1 step)
				// 4. repat 1-2 times to turn left this is janky but, if you look at the matix of examples, the 1 and you go down (2 staright down) to not 'over shoot' this, each step needs to call "GetNeighborIndices" which is the reason i need so...many if statements
				// the issue is this ALSO adds another step each time, starting at the radius, which would overshoot, the if of -1 statement only effects this one
				for(int i = 0; i < directionArray.Length; i++)
				{
					int additionalSteps = radius;
					if(i == directionArray.Length-1)
					{
						additionalSteps-=1;
					}
					if(additionalSteps > 0)
					{
						for(int j = 0; j < additionalSteps; j++)
						{
							activeBoard.GetNeighborIndices(startPos, staticNeighborIndices);
							// Read straight out of the shared buffer, so the next
							// GetNeighborIndices call overwrites the value; it is copied when
							// added to the list.
							startPos = staticNeighborIndices[directionArray[i]];
							output.Add(new GridPosition(startPos));
						}
					}
				}
			}

			// if you have any result at all...
			bool hasFoundFullSet = false;
			if(output.Count > 0)
			{
				hasFoundFullSet = true;
				foreach(GridPosition postion in output)
				{
					if(postion.row % 2 == 0)
					{
						if(postion.col < 0 || postion.col >= (activeBoard.colCount))
						{
							hasFoundFullSet = false;
						}
					}
					else
					{
						if(postion.col < 0 || postion.col >= (activeBoard.colCount-1))
						{
							hasFoundFullSet = false;
						}
					}
				}
			}

			return hasFoundFullSet;
		}
    }
}
