[
{"BoardID":3,"Type":2,"Title":"Arena season opens","ImageUrl":"http://127.0.0.1/mobilenotice/arena.png","LinkUrl":"http://127.0.0.1/mobilenotice/arena"},
{"BoardID":2,"Type":1,"Title":"Server check at 6","ImageUrl":"","LinkUrl":"http://127.0.0.1/mobilenotice/check"},
{"BoardID":1,"Type":1,"Title":"Double gold weekend","ImageUrl":"","LinkUrl":"http://127.0.0.1/mobilenotice/gold"}
]
