/*
 * Serves the VendorExtraNet area's messaging pages. Admins compose and list messages, browse users
 * and groups, and manage saved recipient selections; inbox users read and answer messages and load
 * a widget. Every action hands its work to MessageWebAppService and returns a view, partial view,
 * JSON or redirect. Admin calls that touch tenant data pass the active tenant ID read from a
 * cookie, while inbox calls are keyed by the signed-in user's ID. The save actions show their form
 * again, with the service's errors, when validation or saving fails.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using PelveTix.Shared.Core.Models;
using PelveTix.Shared.Server.Helpers;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices.Message;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Controllers.Message
{
    [Area("VendorExtraNet")]
    public class MessageController : Controller
    {
        /// <summary>
        /// All data work goes through this service; the controller only picks the tenant or user
        /// key and the result type.
        /// </summary>
        private readonly MessageWebAppService _messageWebAppService;

        public MessageController(MessageWebAppService messageWebAppService)
        {
            _messageWebAppService = messageWebAppService;
        }

        /* ********************* *
         *        Messages
         * ********************* */
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult Add()
        {
            // The new message starts with empty recipient lists so the view can bind them, and the
            // sender is the signed-in user's name.
            var model = new AddMessageViewModel
            {
                UserIds = new List<string>(),
                GroupIds = new List<string>(),
                Sender = User.Name()
            };
            return View(model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult List()
        {
            return View();
        }

        [HttpPost]
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult SaveAdd(AddMessageViewModel model)
        {
            // Only a valid model reaches the service; if the service rejects it, its errors are
            // copied onto the model and the form is shown again.
            if (ModelState.IsValid)
            {
                var response = _messageWebAppService.Add(model, HttpContext.GetActiveTenantIdCookie());

                if (response.IsValid)
                {
                    // After a successful post the browser is redirected to the list rather than
                    // given a view.
                    return RedirectToAction("List");
                }
                else
                {
                    model.Errors = response.Errors;
                }
            }

            // A post with no users selected binds UserIds as null; both lists are then replaced
            // with empty ones, which also drops any posted GroupIds.
            if (model.UserIds == null)
            {
                model.UserIds = new List<string>();
                model.GroupIds = new List<string>();
            }

            // The view name is given because this action is SaveAdd, not Add.
            return View("Add", model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult MessageListItems()
        {
            // Messages are fetched for the active tenant only and returned as JSON.
            var response = _messageWebAppService.GetMessages(HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult GetUserListDataTable()
        {
            // User and group lists are scoped to the active tenant and serialized as JSON.
            var response = _messageWebAppService.GetUserList(HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult GetGroupsListDataTable()
        {
            var response = _messageWebAppService.GetGroupsList(HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }


        /* ********************* *
         *         Inbox
         * ********************* */
        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult Inbox(int id)
        {
            // The id is passed straight through as the view's model.
            return View(id);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult GetInboxDataTable(int id)
        {
            // Inbox rows belong to the signed-in user, with id passed through to the service.
            var response = _messageWebAppService.GetInboxMessages(User.UserId(), id);
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult GetMessageItem(int id)
        {
            var model = _messageWebAppService.GetInboxMessageItem(User.UserId(), id);

            // A missing message is shown as a placeholder topic, so the partial view always gets a
            // model.
            if (model == null)
            {
                model = new InboxMessageItemViewModel()
                {
                    Topic = "Could not find message"
                };
            }

            return PartialView("_InboxMessageItem", model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult GetMessagesForInbox(int id)
        {
            var response = _messageWebAppService.GetInboxMessages(User.UserId(), id);
            // Uses the same service call as GetInboxDataTable but renders only its Data in a
            // partial view.
            return PartialView("_InboxMessages", response.Data);
        }

        [HttpPost]
        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult AnswerToMessage(int id, string answer)
        {
            // The answer is recorded against the signed-in user's ID, and the service's response
            // goes back as JSON.
            var response = _messageWebAppService.AnswerToMessage(id, answer, User.UserId());

            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult GetUsersListForGroup(string id)
        {
            // The group ID is a string here, unlike the integer IDs of messages and selections.
            var model = _messageWebAppService.GetUsersListForGroup(id, HttpContext.GetActiveTenantIdCookie());
            return PartialView("_ViewUsersInGroup", model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageInbox")]
        public ActionResult Widget()
        {
            // Widget data is keyed by the signed-in user only, not by tenant.
            var model = _messageWebAppService.GetWidgetInformation(User.UserId());
            return PartialView("_Widget", model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deletion is POST-only and scoped to the active tenant; the service response is
            // returned as JSON.
            var response = _messageWebAppService.Delete(id, HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult Info(int id)
        {
            var model = _messageWebAppService.GetMessageInfoViewModel(id, HttpContext.GetActiveTenantIdCookie());

            // When the service finds no message for this id and tenant, the user goes back to the
            // list.
            if (model == null)
            {
                return RedirectToAction("List");
            }

            return View(model);
        }

        /* ********************* *
         *       Selections
         * ********************* */
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult SelectionList()
        {
            return View();
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult MessageSelectionListItems()
        {
            // Same data as GetSelections, but this action also answers GET requests.
            var response = _messageWebAppService.GetMessageSelections(HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult AddSelection(string hideLayout = null)
        {
            var model = new AddMessageSelectionViewModel();
            // A missing hideLayout means 0; a value that is not an integer makes int.Parse throw a
            // FormatException.
            model.HideLayout = int.Parse(hideLayout ?? "0");
            return View(model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult EditSelection(int id, string hideLayout = null)
        {
            // The service builds the edit model from the selection id, then hideLayout is applied
            // the same way as in AddSelection.
            var model = _messageWebAppService.GetEditSelectionViewModel(id);
            model.HideLayout = int.Parse(hideLayout ?? "0");
            return View(model);
        }

        [HttpPost]
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult SaveAddSelection(AddMessageSelectionViewModel model)
        {
            if (ModelState.IsValid)
            {
                // Follows the same validate, save and show-errors flow as SaveAdd.
                var response = _messageWebAppService.AddSelection(model, HttpContext.GetActiveTenantIdCookie());

                if (response.IsValid)
                {
                    // When the form was opened in a popup, a successful save renders the "Close"
                    // view instead of redirecting.
                    if (model.HideLayout == AddMessageSelectionViewModel.EditSelectionDivInPopupWindow)
                    {
                        return View("Close");
                    }

                    return RedirectToAction("SelectionList");
                }
                else
                {
                    model.Errors = response.Errors;
                }
            }

            // As in SaveAdd, a null UserIds resets both recipient lists before the form is shown
            // again.
            if (model.UserIds == null)
            {
                model.UserIds = new List<string>();
                model.GroupIds = new List<string>();
            }

            return View("AddSelection", model);
        }

        [HttpPost]
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        public ActionResult SaveEditSelection(AddMessageSelectionViewModel model)
        {
            if (ModelState.IsValid)
            {
                // Edits go through the same validation and popup handling as SaveAddSelection,
                // only calling EditSelection.
                var response = _messageWebAppService.EditSelection(model, HttpContext.GetActiveTenantIdCookie());

                if (response.IsValid)
                {
                    if (model.HideLayout == AddMessageSelectionViewModel.EditSelectionDivInPopupWindow)
                    {
                        return View("Close");
                    }

                    return RedirectToAction("SelectionList");
                }
                else
                {
                    model.Errors = response.Errors;
                }
            }

            if (model.UserIds == null)
            {
                model.UserIds = new List<string>();
                model.GroupIds = new List<string>();
            }

            // The view name is given because this action is SaveEditSelection.
            return View("EditSelection", model);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        [HttpPost]
        public ActionResult DeleteSelection(int id)
        {
            // Selection deletion is POST-only and scoped to the active tenant.
            var response = _messageWebAppService.DeleteSelection(id, HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        [HttpPost]
        public ActionResult GetSelections()
        {
            // POST-only twin of MessageSelectionListItems, returning the same tenant's selections.
            var response = _messageWebAppService.GetMessageSelections(HttpContext.GetActiveTenantIdCookie());
            return Json(response);
        }

        /// <summary>
        /// Returns a list of name-value pairs for the specific check box list item
        /// </summary>
        /// <param name="selectionId">Selection ID</param>
        /// <returns>List of name-value pairs</returns>
        [Authorize(Policy = "Odlaportal_Policy_MessageAdmin")]
        [HttpPost]
        public ActionResult GetSelectionValues(int selectionId)
        {
            // Only the selection ID is passed; no tenant ID goes to the service here.
            var response = _messageWebAppService.GetSelectionValues(selectionId);
            return Json(response);
        }
    }
}
