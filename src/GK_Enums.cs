//IOS

//GameKit
public enum GK_PhotoSize{
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}

public enum GK_MatchType {
	TurnBased,
	RealTime
}

public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}

public enum GK_InviteRecipientResponse {
	Accepted, 
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}

public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}


public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}

public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}

public enum GK_TurnBasedMatchOutcome {
 	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}

/// <summary>
/// Explicit values, with FRIENDS as 0; the order does not follow the declaration.
/// </summary>
public enum GK_CollectionType {
	GLOBAL  = 1,
	FRIENDS = 0
}

/// <summary>
/// Explicit values, running from TODAY at 0 up to ALL_TIME at 2.
/// </summary>
public enum GK_TimeSpan{
	ALL_TIME = 2,
	WEEK     = 1,
	TODAY    = 0
}


//IOS
public enum IOSGalleryLoadImageFormat{
	PNG,
	JPEG
}

/// <summary>
/// Starts at 1, so 0 is not a valid mode.
/// </summary>
public enum IOSDateTimePickerMode{
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4
}

public enum IOSDialogResult {
	YES, NO, RATED, REMIND, DECLINED
}

/// <summary>
/// Numbered error codes; SKErrorNone is 8, not 0.
/// </summary>
public enum IOSTransactionErrorCode {
	SKErrorUnknown = 0,
	SKErrorClientInvalid = 1, // client is not allowed to issue the request, etc.
	SKErrorPaymentCancelled = 2, // user cancelled the request, etc.
	SKErrorPaymentInvalid = 3, // purchase identifier was invalid, etc.
	SKErrorPaymentNotAllowed = 4, // this device is not allowed to make the payment
	SKErrorStoreProductNotAvailable = 5, // Product is not available in the current storefront
	SKErrorPaymentNoPurchasesToRestore = 6,
	SKErrorPaymentServiceNotInitialized = 7,
	SKErrorNone = 8, //No Transaction error
}

public enum InAppPurchaseState {
	Purchased,
	Failed,
	Deferred,
	Restored
}
