/*
 * Analytics contract: start a session, then log screen names and events with a category.
 */
using UnityEngine;

public interface IAnalytics
{
	void startSession ();

	void logScreen (string screenName);

	void logEvent (string eventCategory, string eventName);
}
