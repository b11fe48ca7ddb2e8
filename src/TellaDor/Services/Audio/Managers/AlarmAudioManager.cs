/*
 * Plays the seat-belt alarm a few seconds after the infraction service reports a SecurityBelt
 * infraction. It stops the alarm when the belt is fastened or the ignition key value goes
 * negative. Subscriptions to both services are made at once if the service is ready, otherwise
 * from its OnServiceReady, and each ready handler unhooks itself. AlarmAudio holds the single
 * alarm id, and null means no alarm is playing, so a later infraction can start it again.
 * FinalizeManager stops the alarm and removes every subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace TellaDor.Services.Audio.Managers {
	public class AlarmAudioManager : BaseAudioManager {
		[Inject] private IDataBusService _databus;
		[Inject] private TellaDor.Services.Infraction.IInfractionService infractionService = default;
		[Inject] protected ICoroutineService coroutineService;
		
		public float DelayStartSound = 3f;
		
		private PlayingAudioId AlarmAudio;
		private int _keyState = -1;
		private bool _beltState = false;

		
		protected override void InitManager()
		{
			base.InitManager();

			if (infractionService.IsServiceReady)
				infractionService.SubscribeAnyInfraction(OnInfraction);
			else
				infractionService.OnServiceReady += OnInfractionServiceReady;

			if (_databus.IsServiceReady)
			{
				_databus.SubscribeOnChangeValue(DataBusKey.IgnitionKey, KeyStatus);
				_databus.SubscribeOnChangeValue(DataBusKey.Belt, BeltStatus);
			}
			else
			{
				_databus.OnServiceReady += OnDatabusServiceReady;
			}
		}

		private void OnDatabusServiceReady(IService service)
		{
			_databus.OnServiceReady -= OnDatabusServiceReady;

			_databus.SubscribeOnChangeValue(DataBusKey.IgnitionKey, KeyStatus);
			_databus.SubscribeOnChangeValue(DataBusKey.Belt, BeltStatus);
		}

		private void OnInfractionServiceReady(IService service)
		{
			infractionService.OnServiceReady -= OnInfractionServiceReady;
			infractionService.SubscribeAnyInfraction(OnInfraction);
		}

		private void OnInfraction(Infraction.InfractionEventData infraction)
		{
			if (infraction.Id == Infraction.InfractionId.SecurityBelt)
			{
				// Each infraction starts its own delayed coroutine. Several can be pending, but
				// the null check after the delay lets only one of them start a sound.
				coroutineService.StartCoroutine(this, PlayBeltAlarmSound());
			}
		}

		IEnumerator<float> PlayBeltAlarmSound()
		{
			yield return CoroutineUtils.WaitForSeconds(DelayStartSound);
			if (ObjectUtil.IsNull(AlarmAudio))
			{
				AlarmAudio = PlayEvent(AudioConstants.Event.Belt_On, gameObject);
			}
		}
		
		private void KeyStatus(DataBusObject data)
		{
			// Unboxing cast: the value must be a boxed int, or an InvalidCastException is thrown.
			// Only negative values stop the alarm.
			_keyState = (int) data.Value;
			if (_keyState < 0) {
				StopBeltAlarmSound(ref AlarmAudio);
			}
		}

		private void BeltStatus(DataBusObject data)
		{
			// The value must be a boxed bool. Only true (fastened) stops the alarm; false leaves
			// it to the next infraction.
			_beltState = (bool) data.Value;			
			if (_beltState) {
				StopBeltAlarmSound(ref AlarmAudio);
			}
		}

		/// <summary>
		/// The ref parameter lets StopEvent null out the stored id, so a later infraction can start
		/// the alarm again. An alarm still waiting for its delay is dropped as well.
		/// </summary>
		private void StopBeltAlarmSound(ref PlayingAudioId AlarmAudio) {
			coroutineService.StopAllCoroutines(this);
			StopEvent(ref AlarmAudio, true);
		}

		protected override void FinalizeManager()
		{
			StopBeltAlarmSound(ref AlarmAudio);
			// Also removes the ready handler, for the case where the infraction service never
			// became ready.
			infractionService.OnServiceReady -= OnInfractionServiceReady;
			infractionService.UnsubscribeAnyInfraction(OnInfraction);
			_databus.UnsubscribeOnChangeValue(DataBusKey.IgnitionKey, KeyStatus);
			_databus.UnsubscribeOnChangeValue(DataBusKey.Belt, BeltStatus);
		}
	}
}
