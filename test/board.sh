#!/usr/bin/env bash
# 測試: 以 ./serve.sh 啟動網站, 加入測試貼文, 用 curl 像瀏覽器一樣開啟 utl/board.aspx 並回傳 (postback)
cd "$(dirname "$0")/.."
export PORT=${PORT:-18080}
mkdir -p .run
./serve.sh > .run/test-serve.log 2>&1 &
SERVE=$!
trap 'kill $SERVE 2>/dev/null; wait $SERVE' EXIT
URL=http://127.0.0.1:$PORT/utl/board.aspx
for t in $(seq 300); do curl -sf -o /dev/null "$URL" && break; sleep 1; done

mariadb -h127.0.0.1 -uroot dbo -e "
replace into HQ_postdoc values ('T1','總公司測試公告','{\"tbFILES3\":\"c.xls\",\"tbFILES1\":\"a.pdf\"}'),
  ('T0','無附件的公告',NULL), ('TX','附件不是JSON','a.pdf');
replace into POS_postdoc values ('T1','分公司測試公告','{\"tbFILES1\":\"s.doc\"}');" || exit 1

pass=0 fail=0
get() { curl -s -w '\nHTTP %{http_code}' "$@"; }
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\)\".*/\1/p" <<<"$2"; }
# 回傳: 帶回頁面的 __VIEWSTATE 和 __EVENTVALIDATION 及控制項的值
post() {
    local url=$1 page=$2; shift 2
    get "$url" --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE "$page")" \
        --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION "$page")" "$@"
}
# check 名稱 頁面 字串...: 每個字串都要在頁面中; 以 ! 開頭的不可在頁面中
check() {
    local name=$1 page=$2 want; shift 2
    for want in "HTTP 200" "$@"; do
        if [[ $want == !* ]]; then [[ $page != *"${want#!}"* ]]; else [[ $page == *"$want"* ]]; fi ||
            { echo "FAIL: $name: ${want}"; fail=$((fail + 1)); return; }
    done
    pass=$((pass + 1))
}

hq=$(get "$URL?Sel=T1&Sel2=HQ")
check "總公司貼文" "$hq" "公告事項"$'\n</title>' "總公司測試公告</textarea>" "!無附加檔" \
    'href="/DOC/HQ/a.pdf" target="_blank">a.pdf</a><a id="ASPxHyperLink101" class="button mail icon" href="/DOC/HQ/c.xls"'

st=$(get "$URL?Sel=T1&Sel2=ST")
check "分公司貼文" "$st" "分公司測試公告</textarea>" 'href="/DOC/POS/s.doc"' "!/DOC/HQ/"

check "字體 大" "$(post "$URL?Sel=T1&Sel2=HQ" "$hq" -d __EVENTTARGET=cbTextSize -d cbTextSize=1)" "font-size:Large;" "總公司測試公告</textarea>"
check "字體 中" "$(post "$URL?Sel=T1&Sel2=HQ" "$hq" -d __EVENTTARGET=cbTextSize -d cbTextSize=2)" "font-size:Medium;"

check "確定鈕關閉視窗" "$(post "$URL?Sel=T1&Sel2=HQ" "$hq" --data-urlencode Button1=確定)" "window.close();"

# 沒有附加檔的各種情形: 顯示訊息, 沒有連結
for sel in T0 TX NOPE; do
    check "沒有附加檔 $sel" "$(get "$URL?Sel=$sel&Sel2=HQ")" "無附加檔" "!/DOC/"
done
check "沒有 Sel" "$(get "$URL")" 'font-size:Small;">'$'\r\n</textarea>' "!無附加檔"

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
