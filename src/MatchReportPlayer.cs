/*
 * Holds one player's match report: start and finish times, a performance value, and lists of
 * goals, assists, injuries, yellow and red events, and substitutions.
 */
using System.Collections.Generic;

public class MatchReportPlayer
{
	public int playerID;
	public int performance;
	public int timeStarted;
	public int timeFinished;

	public List<Goal> goals = new List<Goal>();
	public List<Assist> assists = new List<Assist>();
	public List<Injury> injuries = new List<Injury>();
	public List<GameEvent> yellow = new List<GameEvent>();
	public List<GameEvent> red = new List<GameEvent>();
	public List<Sub> sub = new List<Sub>();
}
