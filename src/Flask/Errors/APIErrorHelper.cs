using DRARIDEXFlaskClient.API;

namespace MelmeZo.Flask.Errors
{
    /// <summary>
    /// Turns any failure of a device call into a DraridexAPIError: the catalogue entry for the
    /// action and HTTP status when there is one, else a new error that is never ignorable.
    /// </summary>
    public static class APIErrorHelper
    {
        public static DraridexAPIError GetDraridexAPIError(DraridexAPIAction action, Exception e)
        {
            if (e is DraridexAPIError apiError)
            {
                return apiError;
            }

            if (e is ApiException api)
            {
                if (DraridexAPIError.dict.TryGetValue(action, out var statuses) && statuses.TryGetValue(api.StatusCode, out var known))
                {
                    return known;
                }

                return new DraridexAPIError(api.StatusCode >= 500, false, "A-" + action.Id + "-" + api.StatusCode, api.StatusCode,
                    new() { ["en"] = $"The device could not {action.Name.ToLower()}." });
            }

            string message = e is DraridexError ? e.Message : $"The device could not be reached to {action.Name.ToLower()}.";
            return new DraridexAPIError(true, false, "A-" + action.Id, -1, new() { ["en"] = message });
        }
    }
}
