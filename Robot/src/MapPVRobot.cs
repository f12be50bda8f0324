namespace Robot
{
	using Common;
}
