/*
 * Backs the problem report screen. It exposes the signed-in user's name and email and the theater
 * picked by the More menu, sends the report, and validates the phone number. SendFeedback posts
 * the report with the closest theater's id and treats only the exact reply "[true]" as success. It
 * then shows a single-button success or failure popup and returns the result. IsValidPhoneNumber
 * strips spaces, dashes and brackets before a regex check and shows its own error popup when the
 * check fails.
 */
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.SAL;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public class ProblemReportController
    {
        private TheaterVO _closestTheater;
        private MitemexServiceAccess _serviceAccess = MitemexServiceAccess.Instance;

        public ProblemReportController(TheaterVO closestTheater)
        {
            _closestTheater = closestTheater;
        }

        public string TopTitle
        {
            get
            {
                return AppController.Instance.GetCopy("COPY_TITLE_PROBLEM_REPORT").ToUpper();
            }
        }
        /// <summary>
        /// Read from UserController on every access rather than cached, so it reflects whichever
        /// user is signed in when SendFeedback runs.
        /// </summary>
        public string FirstName
        {
            get
            {
                return UserController.Instance.UserInfo.FirstName;
            }
        }
        public string LastName
        {
            get
            {
                return UserController.Instance.UserInfo.LastName;
            }
        }
        public string Email
        {
            get
            {
                return UserController.Instance.UserInfo.Email;
            }
        }
        public TheaterVO ClosestTheater
        {
            get
            {
                return _closestTheater;
            }
        }

        public async Task<bool> SendFeedback(string location, string description, string phone)
        {
            var response = await _serviceAccess.PostProblem(this.FirstName, this.LastName, this.Email, _closestTheater.TheaterId, location, description, phone);
            // Exact string comparison: a reply such as "true" or "[ true ]" counts as failure.
            var success = (response == "[true]");
            MessagePopupContentVO popupVO = null;
            if (success)
            {
                popupVO = new MessagePopupContentVO(PopupContentType.Message,
                                AppController.Instance
                                             .GetCopy("PROBLEM_REPORT_PROBLEM_SUCCESS_TITLE"),
                                AppController.Instance
                                             .GetCopy("OK_BTN"),
                                false, "u",
                                AppController.Instance
                                             .GetCopy("PROBLEM_REPORT_PROBLEM_SUCCESS_DESCRIPTION"),
                                false);
            }
            else
            {
                popupVO = new MessagePopupContentVO(PopupContentType.Message,
                                AppController.Instance
                                             .GetCopy("PROBLEM_REPORT_PROBLEM_FAILED_TITLE"),
                                AppController.Instance
                                             .GetCopy("OK_BTN"),
                                false, "r",
                                AppController.Instance
                                             .GetCopy("PROBLEM_REPORT_PROBLEM_FAILED_DESCRIPTION"),
                                false);

            }
            // The popup is shown before the result is returned, so the caller's handling of the
            // result happens after the popup appears. The popup closes through SimpleClosePopup.
            AppController.Instance.DisplayPopup(PopupTypeEnum.SINGLE_BUTTON,
                                               popupVO,
                                               AppController.Instance.SimpleClosePopup,
                                               true);
			return success;
        }

        public bool IsValidPhoneNumber(string phone)
        {
            // A null phone returns false without showing the error popup.
            if (phone == null)
            {
                return false;
            }

            // Example: " (012) 345-67 89 " becomes "0123456789".
            string cleanPhoneNumber = phone.Trim()
                                                   .Replace(" ", "")
                                                   .Replace("-", "")
                                                   .Replace("(", "")
                                                   .Replace(")", "");

            // Allows an optional leading +, then 9 to 14 digits, each of which may be followed by
            // /, ., - or a space, then an optional extension such as "x12" or "ext123".
            // "0123456789" (10 digits) matches, while "12345678" (8 digits) fails.
            string pattern = @"^\+?(\d[/.\- ]*){9,14}(e?xt?\d{1,5})?$";

            var phoneMatch = Regex.Match(cleanPhoneNumber, pattern);

            var isValid = phoneMatch.Success;
            if (!isValid)
            {
                AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "PROBLEM_REPORT_PROBLEM_INVALID_PHONE");
            }

            return isValid;
        }
    }
}
