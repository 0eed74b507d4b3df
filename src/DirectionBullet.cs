/*
 * Lists the directions a DirectionBullet value can take: Up, Left30 and Right30.
 */
using UnityEngine;

public enum DirectionBullet
{
	Up, Left30, Right30
}
