/// <summary>
/// An enum specifically for the phase of a continuous gesture.
/// The .Began and .Ended events are discrete in that they, by definition,
/// only happen once per gesture.  If all else fails and you have a _callback
/// which needs to know about all phases of your gesture, you can ask for
/// .Updated messages as well.
/// </summary>
public enum ContinuousGesturePhase
{
    /// <summary>
    /// The gesture is currently in inactive.
    /// </summary>
    None,
    /// <summary>
    /// The gesture has just been recognized as ready to start.
    /// Some delay or actions may be possible at this point.
    /// </summary>
    Started,
    /// <summary>
    /// The gesture is mid-flight and another _event is being sent.
    /// </summary>
    Updated,
    /// <summary>
    /// This gesture does not consider itself active any longer.
    /// Appropriate time to tear down indicators and reset.
    /// </summary>
    Ended
}

/// <summary>
/// Represent for the enum to define the base unit of distance.
/// </summary>
public enum DistanceUnit
{
    /// <summary>
    /// Pixel.
    /// </summary>
    Pixels,

    /// <summary>
    /// Inch, require the screen resolution.
    /// </summary>
    Inches,

    /// <summary>
    /// Centimeter, require the screen resolution.
    /// </summary>
    Centimeters
}

/// <summary>
/// FingerHover use this enum to send the message of _finger hover event.
/// </summary>
public enum FingerHoverPhase
{
    /// <summary>
    /// None event hover.
    /// </summary>
    None,

    /// <summary>
    /// Finger enter the collider bounds.
    /// </summary>
    Enter,

    /// <summary>
    /// Finger exit the collider bounds.
    /// </summary>
    Exit
}

/// <summary>
/// An enum for the phase of a finger motion
/// </summary>
public enum FingerMotionPhase
{
    /// <summary>
    /// The gesture is currently in idle.
    /// </summary>
    None,

    /// <summary>
    /// The gesture has just been recognized as ready to start.
    /// </summary>
    Started,

    /// <summary>
    /// The gesture is mid-flight and the callback is send.
    /// </summary>
    Updated,

    /// <summary>
    /// This gesture does not consider itself active any longer.
    /// </summary>
    Ended
}

/// <summary>
/// GestureRecognitionState is a state with five possible values: Ready, Started, InProgress, 
/// Recognized and Failed.
/// </summary>
public enum GestureRecognitionState
{
    /// <summary>
    /// This gesture is currently ready.
    /// It does not recognition any event and waits for the transition to _started state and raise its 
    /// BeginEvent.
    /// </summary>
    Ready,

    /// <summary>
    /// This gesture has just been recognized that it wants to start and the necessary 
    /// preparation has been made.
    /// Some delay is possible at this point.
    /// Prepare to raise the recognition event when it switches to the _inProgress state.
    /// </summary>
    Started,

    /// <summary>
    /// This gesture is mid-flight and recognizing continues.
    /// Raise its <see cref="ContinuousGesture.Updated"/> event.
    /// </summary>
    InProgress,

    /// <summary>
    /// This gesture has failed and waits to be reset to the <see cref="Ready"/> state
    /// by the next touch event with TouchPhase.Began. 
    /// </summary>
    Failed,

    /// <summary>
    /// This gesture is currently ended and recognized.
    /// If it is a <see cref="DiscreteGesture"/>, raises the event now.
    /// If it is a <see cref="ContinuousGesture"/>, raises its <see cref="ContinuousGesture.Ended"/> 
    /// event.
    /// </summary>
    Ended,

    /// <summary>
    /// Same as <see cref="Ended"/>.
    /// </summary>
    Recognized = Ended,

    /// <summary>
    /// A discrete gesture starts with this state if events are not consumed.
    /// After the gesture is processed and the event is forwarded to its listeners this state resets to
    /// <see cref="Ready"/>.
    /// </summary>
    FailAndRetry
}

/// <summary>
/// Specifies when to reset a gesture.
/// </summary>
public enum GestureResetMode
{
    /// <summary>
    /// Reset the gesture if it transits to <see cref="GestureRecognitionState.Failed"/> or
    /// <see cref="GestureRecognitionState.Ended"/>.
    /// </summary>
    Default,
    /// <summary>
    /// Always reset the gesture at the beginning of a next frame unless it already reset
    /// because the gesture transited to <see cref="GestureRecognitionState.Failed"/> or
    /// <see cref="GestureRecognitionState.Ended"/>.
    /// </summary>
    NextFrame,
    /// <summary>
    /// Always wait until the end of the current touch sequence to reset the gesture
    /// unless it already reset because the gesture transited to <see cref="GestureRecognitionState.Failed"/> or
    /// <see cref="GestureRecognitionState.Ended"/>.
    /// </summary>
    EndOfTouchSequence
}

/// <summary>
/// Specifies the behavior of TwistGesture when the twist angular distance grows over half circle.
/// </summary>
public enum TwistMethod
{
    /// <summary>
    /// It raises events according the twist angular distance without modification.
    /// The twist angular distance may raise up to a value over a circle.
    /// </summary>
    Standard,

    /// <summary>
    /// It raises events according the twist angular distance but take into account the
    /// full circle. <see cref="TwistGesture.DeltaRotation"/> and
    /// <see cref="TwistGesture.TotalRotation"/> don't become larger than 180 degrees.
    /// </summary>
	Pivot
}
