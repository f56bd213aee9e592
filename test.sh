#!/bin/bash
# The test command: serves a copy of the site on a loopback port, signs in through the stand-in,
# runs a check a job of the compose-mail page, then stops the site.
cd "$(dirname "$0")"
export PORT=${PORT:-8090}
site=$(mktemp -d)
tar c --exclude=.git --exclude='App_Data/*.db' --exclude='App_Data/*.log' . | tar x -C "$site"
setsid "$site/start.sh" > "$site/serve.log" 2>&1 &
server=$!
trap 'kill -- -$server; sleep 1; rm -rf "$site"' EXIT
db=$site/App_Data/WEBADMIN.db
jar=$site/cookies
compose="ID=&FormId=Compose&Sub=&Count=3"
passed=0 failed=0

get() { url=$1; page=$(curl -s -b "$jar" -c "$jar" "http://127.0.0.1:$PORT/src/frmComposeMail.aspx?$url"); }
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" <<<"$page"; }
post() { # a postback of the page last read, with the fields given as name=value
    local data=(--data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)")
    for f; do data+=(--data-urlencode "$f"); done
    page=$(curl -s -D - -b "$jar" -c "$jar" "${data[@]}" "http://127.0.0.1:$PORT/src/frmComposeMail.aspx?$url")
}
has() { grep -qF -- "$1" <<<"$page"; }
input() { grep -q "id=\"$1\"[^>]*value=\"$2\"" <<<"$page"; }
redirect() { post "$@"; has "Location: /src/$target"$'\r'; }
sent() { sqlite3 "$db" "SELECT sClientId, sGroupId, sClientName, sAdminName, nSubCategoryId, sContent, nReplyToId FROM ClientMail WHERE sFlag = 'S' ORDER BY nMsgId DESC LIMIT 1"; }
check() {
    if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi
}

for i in $(seq 90); do
    code=$(curl -s -c "$jar" -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/stubs/SignIn.aspx?UserId=7&GroupId=2&UserName=Ann")
    [ "$code" != 000 ] && [ "$code" != 502 ] && break
    sleep 1
done

get "$compose"
check "compose shows the heading, To, the subjects and the count" \
    'has "<h1>Compose Mail</h1>" && input txtMailTo "Customer Support" && has "<option value=\"3\">Funds Transfer</option>" && has "<span id=\"lblCount\">3</span>"'
post ddlSubject=3 "txtContent=Please close my account." btnSend=Send
check "send stores the mail and opens the sent items" \
    'has "FrmViewClientSentItems.aspx?Count=3" && [ "$(sent)" = "7|2|Ann|Customer Support|3|Please close my account.|0" ]'
get "$compose"
post ddlSubject=2 txtContent= btnSend=Send
check "send with no text stores nothing" '! has "Location:" && [ "$(sqlite3 "$db" "SELECT COUNT(*) FROM ClientMail")" = 1 ]'

mail=$(sqlite3 "$db" "INSERT INTO ClientMail (sFlag, sClientId, sAdminName, nSubCategoryId, sContent, dSentDate) VALUES ('I', '7', 'Dealing Desk', 3, 'Your transfer is done.', datetime('now')); SELECT last_insert_rowid();")
get "ID=$mail&ViewDetails=I&Count=3"
check "an inbox mail shows From, the subject and the text, with Reply and no Send" \
    'input txtMailFrom "Dealing Desk" && input txtSubtxt "Funds Transfer" && has "Your transfer is done." && has "name=\"btnReply\"" && ! has "name=\"btnSend\""'
post "txtContent=Your transfer is done." btnReply=Reply
check "reply quotes the mail and shows Send and Reset" \
    'has "From:" && has "Sent Date:" && has "Your transfer is done." && has "name=\"btnSend\"" && has "name=\"btnReset\""'
post txtContent=scratch btnReset=Reset
check "reset after reply brings back the quoted mail" 'has "From:" && has "Your transfer is done.</textarea>"'
post "txtContent=Thank you." btnSend=Send
check "send after reply stores the answer to that mail in its subject" '[ "$(sent)" = "7|2|Ann|Customer Support|3|Thank you.|$mail" ]'

get "ID=1&ViewDetails=S&Count=3"
check "a sent mail shows its heading, To and the text, read-only" \
    'has "<h1>Sent Mails</h1>" && input txtMailTo "Customer Support" && has "readonly" && has "Please close my account."'
get "ID=$mail&ViewDetails=S&Count=3"
check "an inbox mail does not open as a sent mail" 'has "<h1>Sent Mails</h1>" && ! has "Your transfer is done."'
sqlite3 "$db" "UPDATE ClientMail SET sClientId = '8' WHERE nMsgId = $mail"; get "ID=$mail&ViewDetails=I&Count=3"
check "another client's mail does not open" '! has "Your transfer is done."'
get "ID=x&ViewDetails=I&Count=3"
check "a wrong mail id is logged" 'grep -q "frmComposeMail.aspx Page_Load: System.FormatException" "$site/App_Data/FT.log"'

get "ID=$mail&ViewDetails=I&Count=3"
target="frmMyMailBox.aspx?Count=3"; check "back from an inbox mail" 'redirect btnBack=Back'
get "ID=1&ViewDetails=S&Count=3"
target="FrmViewClientSentItems.aspx?Count=3"; check "back from a sent mail" 'redirect btnBack=Back'
get "ID=&Count=%3C5"; check "the count shows as text" 'has "<span id=\"lblCount\">&lt;5</span>"'
for link in "lnkInbox frmMyMailBox.aspx?Count=3" "lnkSentMails FrmViewClientSentItems.aspx?Count=3" "lnkCompose frmComposeMail.aspx?$compose"; do
    get "$compose"
    target=${link#* }; check "link ${link% *}" 'redirect "__EVENTTARGET=${link% *}"'
done

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
