/// <summary>
/// States an AI unit can be in, such as patrolling or attacking.
/// </summary>
public enum AIState
{
	Idle,
	Patrol,
	Attacking,
	TurnPosition
}
